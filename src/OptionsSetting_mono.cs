/*
 * Builds the settings panel once its resources load, fills the three boxes from OptionCfg and
 * TipsConfig on every show, and writes them back only through the confirm button. Confirm calls
 * hide() and then apply(), while the close button only hides, so its edits are dropped and
 * replaced at the next show.
 */
using UnityEngine;

/// <summary>
/// Window 1004, the settings: full screen (1024x768) or a 1024x702 window, and whether quitting and buying tokens
/// while holding tokens ask first. Each show starts from the settings in force; confirm applies them and saves the
/// tips flags for this user, close drops the changes.
/// </summary>
public class OptionsSetting_mono : WindowBaseBehaviour_mono
{
	private UICheckbox m_cbFullScreen;
	private UICheckbox m_cbQuitTips;
	private UICheckbox m_cbBuyCoinTips;

	protected override int windowID
	{
		get
		{
			return 1004;
		}
	}

	protected override void Awake()
	{
		base.Awake();
		base.gameObject.GetComponent<UIAnchor>().depthOffset = -0.3f;
	}

	protected override void windowResLoadComplete()
	{
		base.windowResLoadComplete();
		UIAtlas atlas = SpriteAtlasManager.instance.getAtlas(200);
		UIAtlas commonAtlas = SpriteAtlasManager.instance.getAtlas(100);
		NGUIComponentFactory.createSprite<UISlicedSprite>(base.gameObject, "background", atlas, "updateWin", new Vector3(360f, 250f, 1f), new Vector3(0f, 0f, 0f), UIWidget.Pivot.Center, false);
		NGUIComponentFactory.createSprite<UISprite>(base.gameObject, "tips", atlas, "tips", new Vector3(0f, 107f, -1f), UIWidget.Pivot.Center, true);
		NGUIComponentFactory.createLabel(base.gameObject, "title", GlobalFont.font, new Vector3(0f, 75f, -1f), 0, UIWidget.Pivot.Center, 22, 4294967040u, UILabel.Effect.None, 4282927176u, true).GetComponent<UILabel>().text = "游戏设置";
		m_cbFullScreen = createCheckBox(commonAtlas, "cbFullScreen", "全屏显示(1024×768)", 38f);
		m_cbQuitTips = createCheckBox(commonAtlas, "cbQuitTips", "退出游戏前提示", 6f);
		m_cbBuyCoinTips = createCheckBox(commonAtlas, "cbBuyCoinTips", "购买代币前提示", -26f);

		NGUIComponentFactory.createButton(base.gameObject, "confirmBtn", atlas, "confirmBtn", new Vector3(93f, 41f, 1f), new Vector3(0f, -80f, -1f), true).AddComponent<ButtonBaseBehaviour_mono>().clickHander = delegate(GameObject target)
		{
			hide();
			apply();
		};
		NGUIComponentFactory.createButton(base.gameObject, "btnClose", commonAtlas, "btnClose", new Vector3(26f, 27f, 1f), new Vector3(162f, 108f, -1f), true).AddComponent<ButtonBaseBehaviour_mono>().clickHander = delegate(GameObject target)
		{
			hide();
		};
	}

	/// <summary>
	/// Each box sits at x -90 with a text size of 18, so callers choose only the row's y. The rows
	/// at 38, 6 and -26 are 32 apart.
	/// </summary>
	private UICheckbox createCheckBox(UIAtlas atlas, string name, string text, float y)
	{
		return NGUIComponentFactory.createCheckBox(base.gameObject, name, atlas, "checkBoxBg", "checkBoxMark", GlobalFont.font, text, new Vector3(-90f, y, -1f), 18, uint.MaxValue).GetComponent<UICheckbox>();
	}

	protected override void onShow()
	{
		base.onShow();
		// The box is checked only for FULL_SCREEN_1024_768, and any other mode shows it unchecked.
		m_cbFullScreen.Set(OptionCfg.instance.CurScreenMode == ScreenMode_E.FULL_SCREEN_1024_768);
		// A set tips flag means the question is asked.
		m_cbQuitTips.Set(TipsConfig.instance.mQuitGameNoTips);
		m_cbBuyCoinTips.Set(TipsConfig.instance.mBuyCoinNoTips);
	}

	private void apply()
	{
		ScreenMode_E mode = m_cbFullScreen.isChecked ? ScreenMode_E.FULL_SCREEN_1024_768 : ScreenMode_E.WIN_MODE_1024_702;
		// The resolution is set only when the chosen mode differs from the current one. Confirming
		// with the box unchanged leaves the screen as it is.
		if (mode != OptionCfg.instance.CurScreenMode)
		{
			OptionCfg.instance.CurScreenMode = mode;
			if (mode == ScreenMode_E.FULL_SCREEN_1024_768)
			{
				Screen.SetResolution(1024, 768, true);
			}
			else
			{
				Screen.SetResolution(1024, 702, false);
			}
		}
		// Both flags are stored in TipsConfig even when there is no local player. In that case
		// only the save to the user's config is skipped.
		TipsConfig.instance.mQuitGameNoTips = m_cbQuitTips.isChecked;
		TipsConfig.instance.mBuyCoinNoTips = m_cbBuyCoinTips.isChecked;
		PlayerInfo player = m_gameStatistic.getLocalPlayer();
		if (player != null)
		{
			TipsConfig.instance.WriteCfg(player.userData);
		}
	}
}
