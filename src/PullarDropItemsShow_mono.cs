using UnityEngine;

// The window of what the pusher can drop, shown once a day on the local player's arrival while TipsConfig.mIsShow (FundationUIBehaviour).
// Its "do not show" box clears mIsShow, which TipsConfig.WriteCfg saves as IS_SHOW; closing it removes it, which lets the windows
// that wait for it (GUIManagerImpl.m_pullarShow null: the team event, the level-up pack) open.
public class PullarDropItemsShow_mono : GameBehaviour
{
	protected override void Awake()
	{
		base.Awake();
		GameLogicUtil.AddMouse();
		UIAtlas foundation = m_atlasManager.getAtlas(200);
		UIAtlas common = m_atlasManager.getAtlas(100);
		NGUIComponentFactory.createSprite<UISprite>(gameObject, "pullparDropItems", foundation, "pullparDropItems", new Vector3(0f, 0f, -200f),
			UIWidget.Pivot.Center, true);

		UICheckbox doNotShow = NGUIComponentFactory.createCheckBox(gameObject, "doNotShow", common, "checkBoxBg", "checkBoxMark",
			GlobalFont.font, string.Empty, new Vector3(-160f, -150f, -201f), 12, 0xfff6b000).GetComponent<UICheckbox>();
		doNotShow.Set(!TipsConfig.instance.mIsShow);
		doNotShow.onStateChange = delegate(bool state)
		{
			TipsConfig.instance.mIsShow = !state;
		};

		GameObject btnClose = NGUIComponentFactory.createButton(gameObject, "btnClose", common, "btnClose", new Vector3(26f, 27f, 1f),
			new Vector3(220f, 160f, -201f), true);
		btnClose.AddComponent<ButtonBaseBehaviour_mono>().clickHander = close;
		GameObject btnConfirm = NGUIComponentFactory.createButton(gameObject, "btnConfirm", foundation, "confirmBtn", new Vector3(93f, 41f, 1f),
			new Vector3(0f, -150f, -201f), true);
		btnConfirm.AddComponent<ButtonBaseBehaviour_mono>().clickHander = close;
	}

	private void close(GameObject target)
	{
		GameLogicUtil.ReleaseMouse();
		Destroy(gameObject);
	}
}
