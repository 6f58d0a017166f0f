using UnityEngine;

/// <summary>
/// Window 1002, the synthesis screen: hosts Cornucopia_SyntheSmelter (which builds the screen) and feeds it the local
/// player's material counts, the host's synthesis result and its hide. The request goes out from the smelter
/// (PKM_USER, PTC_PKG_LIV_USERSYNTHE); the host answers success with (100, SUB_S_SYNTHE_RESULT): i32 formula id.
/// </summary>
public class CornucopiaView : WindowBaseBehaviour_mono, IGameInfoSubscriber
{
	// New: no number is named in the code for the reply.
	public const ushort SUB_S_SYNTHE_RESULT = 1101;

	private Cornucopia_SyntheSmelter m_smelter;

	protected override int windowID
	{
		get
		{
			return 1002;
		}
	}

	protected override void Awake()
	{
		base.Awake();
		base.gameObject.GetComponent<UIAnchor>().depthOffset = -0.3f;
		m_gameStatistic.addGameInfoSubscriber(this);
		GameServerPackets.setHandler(SUB_S_SYNTHE_RESULT, onSyntheResult);
	}

	void OnDestroy()
	{
		m_gameStatistic.removeGameInfoSubscriber(this);
	}

	protected override void windowResLoadComplete()
	{
		base.windowResLoadComplete();
		UIAtlas atlas = SpriteAtlasManager.instance.getAtlas((int)ResFile.ATLAS.RES_SYNTHE_1);
		NGUIComponentFactory.createSprite<UISprite>(base.gameObject, "cornucopiaBg", atlas, "cornucopiaBg", new Vector3(61f, 20f, 1f), UIWidget.Pivot.Center, true);
		// The smelter builds its widgets on this window in its Awake.
		m_smelter = base.gameObject.AddComponent<Cornucopia_SyntheSmelter>();
		NGUIComponentFactory.createButton(base.gameObject, "btnClose", SpriteAtlasManager.instance.getAtlas(100), "btnClose", new Vector3(26f, 27f, 1f), new Vector3(262f, 243.5841f, -1f), true).AddComponent<ButtonBaseBehaviour_mono>().clickHander = delegate(GameObject target)
		{
			hide();
		};
		refreshMaterials();
	}

	public void gameInfoChanged(int chairID, GameInfoChangeTypeCode typCode, object param = null)
	{
		if (m_smelter == null || chairID != m_gameStatistic.mechairID)
		{
			return;
		}
		switch (typCode)
		{
			case GameInfoChangeTypeCode.SyntheSmelter:
				m_smelter.gameInfoChanged(param);
				break;
			case GameInfoChangeTypeCode.PlayerCome:
				refreshMaterials();
				break;
			case GameInfoChangeTypeCode.InventoryChanged:
				// The seasonal fish counts are items.
				m_smelter.UpdateToyNum();
				break;
		}
	}

	private void refreshMaterials()
	{
		PlayerInfo player = m_gameStatistic.getLocalPlayer();
		if (m_smelter != null && player != null)
		{
			m_smelter.gameInfoChanged(player.CurSyntheElementsData);
		}
	}

	private void onSyntheResult(ushort mainCmd, ushort subCmd, IPCPackageReader pkg)
	{
		int formulaId = pkg.reader.ReadInt32();
		if (m_smelter != null)
		{
			m_smelter.ShowSyntheSuccess(formulaId);
		}
	}

	protected override void onShow()
	{
		base.onShow();
		refreshMaterials();
	}

	protected override void onHide()
	{
		base.onHide();
		if (m_smelter != null)
		{
			m_smelter.onHide();
		}
	}
}
