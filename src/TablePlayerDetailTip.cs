using UnityEngine;

// The hover tip of a table player's side panel: nickname, level, gold coins and crystals, to the left of the panel's slot.
// It stays while the pointer is on the panel's header (the anchor) or on the tip itself (colliderObject), and hides when it leaves both.
public class TablePlayerDetailTip : MonoBehaviour
{
	// Left edge of the side panels and their slots (FundationUIBehaviour.createTablePlayerPanels).
	private const float PANEL_X = 885.2631f;
	private const float SLOT_Y = 218.5441f;
	private const float SLOT_STEP = 50f;

	public GameObject colliderObject;

	private GameObject m_anchor;
	private UILabel m_lbName;
	private UILabel m_lbLevel;
	private UILabel m_lbGoldCoin;
	private UILabel m_lbCrystal;

	void Awake()
	{
		UIAtlas atlas = SpriteAtlasManager.instance.getAtlas(SPRITE_ATLAS.PROMPT_WINDOW);
		colliderObject = NGUIComponentFactory.createSprite<UISlicedSprite>(gameObject, "background", atlas, "playerDetailsBg",
			new Vector3(150f, 84f, 1f), new Vector3(0f, 0f, -1f), UIWidget.Pivot.TopRight, false);
		NGUITools.AddWidgetCollider(colliderObject);
		m_lbName = createLabel("lbName", 0, 0xFFFFFFFF);
		m_lbLevel = createLabel("lbLevel", 1, 0xFFFFFF00);
		m_lbGoldCoin = createLabel("lbGoldCoin", 2, 0xFFFFFF00);
		m_lbCrystal = createLabel("lbCrystal", 3, 0xFFFFFF00);
		NGUITools.SetActive(gameObject, false);
	}

	private UILabel createLabel(string name, int line, uint color)
	{
		return NGUIComponentFactory.createLabel(gameObject, name, GlobalFont.font, new Vector3(-140f, -6f - line * 19f, -2f), 0,
			UIWidget.Pivot.TopLeft, 12, color, UILabel.Effect.None, 0xff484848, false).GetComponent<UILabel>();
	}

	// index is the panel's slot, which places the tip beside it.
	public void setPlayerData(GameObject anchor, GlobalDef.tagUserData userData, int index)
	{
		if (userData == null || index < 0)
		{
			return;
		}
		m_anchor = anchor;
		PlayerInfo player = GameStatics.instance.getPlayerInfo(userData.wChairID);
		int level = player != null ? LevelConstraint.instance.getLevelByExp(player.gameExp) : 0;
		m_lbName.text = userData.szNickName;
		m_lbLevel.text = string.Format("等级：{0}", level);
		m_lbGoldCoin.text = string.Format("金币：{0}", userData.lGoldCoin);
		m_lbCrystal.text = string.Format("水晶：{0}", userData.lCrystal);
		transform.localPosition = new Vector3(PANEL_X - 5f, -(SLOT_Y + index * SLOT_STEP), -5f);
		NGUITools.SetActive(gameObject, true);
	}

	void Update()
	{
		GameObject hovered = UICamera.hoveredObject;
		if (hovered == null || (hovered != m_anchor && hovered != colliderObject))
		{
			NGUITools.SetActive(gameObject, false);
		}
	}
}
