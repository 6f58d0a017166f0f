using UnityEngine;

// A drop that lands on the pusher table (DropItem.toTable): a box among the coins, moved by the engine's physics, that the
// player wins only when it is pushed off the table (below FALL_Y, the limit the cannon ball uses too). Then the game tells
// the host, which credits it, and shows it: a gold-coin or crystal box with GetGoldBoxHint, any other kind as it shows
// when it drops straight to the player.
public class TabledDropItemBehaviour : MonoBehaviour
{
	// Sub command (under MDM_GF_GAME) "a table drop fell to the player": int subType, uint count, uint clientItemId, int param.
	// New: no number for it is named in the code.
	public const ushort SUB_C_TABLE_DROP_GOT = 1003;
	// Prefab id of the box (prefab config); new. Without it the box is a bare object with a rigidbody.
	public const int PREFAB_ID = 304;
	public const float FALL_Y = -0.5f;
	// Seconds the hint's panel lives: the box rises 2 s, shows 3 s, fades 1 s.
	private const float HINT_LIFE = 10f;

	public DropItem targetItem;
	private bool m_got;

	// Puts the item's box on the table at the given place, among the coins (bulletContainer), so it freezes and hides with them.
	public static TabledDropItemBehaviour drop(DropItem item, Vector3 position)
	{
		GameObject prefab = PrefabManager.instance.getPrefab(PREFAB_ID);
		GameObject box;
		if (prefab != null)
		{
			box = (GameObject)Instantiate(prefab, position, Quaternion.identity);
		}
		else
		{
			box = new GameObject("tabledDropItem");
			box.transform.position = position;
			box.AddComponent<Rigidbody>();
		}
		if (GameKernalObjects.s_bulletContainer != null)
		{
			box.transform.parent = GameKernalObjects.s_bulletContainer.transform;
		}
		TabledDropItemBehaviour behaviour = box.AddComponent<TabledDropItemBehaviour>();
		behaviour.targetItem = item;
		return behaviour;
	}

	private void Update()
	{
		if (m_got || targetItem == null || transform.position.y > FALL_Y)
		{
			return;
		}
		m_got = true;
		reportToHost();
		show();
		Destroy(gameObject);
	}

	private void reportToHost()
	{
		if (GameKernalObjects.remoteConnection == null)
		{
			return;
		}
		IPCPackageWritter writer = new IPCPackageWritter(GlobalFrame.MDM_GF_GAME, SUB_C_TABLE_DROP_GOT);
		writer.write((int)targetItem.subType);
		writer.write(targetItem.count);
		writer.write(targetItem.clientItemId);
		writer.write(targetItem.param);
		GameKernalObjects.remoteConnection.sendRemotePackage(writer);
	}

	private void show()
	{
		if (targetItem.subType != DropItemSubType.DropItemSubType_GoldCoin && targetItem.subType != DropItemSubType.DropItemSubType_Crystal)
		{
			targetItem.takeEffect();
			return;
		}
		if (GameKernalObjects.s_gameInfoPanel == null)
		{
			return;
		}
		GameObject panel = NGUIComponentFactory.createPanel(GameKernalObjects.s_gameInfoPanel, "getGoldBoxHint", Vector3.zero, false);
		GetGoldBoxHint hint = panel.AddComponent<GetGoldBoxHint>();
		hint.SetTableDropBehaviour(this);
		hint.Play();
		Destroy(panel, HINT_LIFE);
	}
}
