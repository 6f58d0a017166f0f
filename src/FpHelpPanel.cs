/*
 * Builds a help window that opens and closes from a single button. The constructor makes a
 * container panel and a help button. A click on that button either destroys the open window or
 * builds it with a background, a close button and a row of four tab buttons. Tab clicks go through
 * onBtnClicked, which restores the previous tab's normal sprites, destroys the current content
 * panel, builds the one for the clicked tab and then marks that tab as selected. The second tab's
 * content has its own four sub-tab buttons, and onBigRewardBtnClick handles them the same way.
 */
using System;

using UnityEngine;

public class FpHelpPanel
{
	private GameObject m_parentPanel;
	private GameObject m_helpPanel;

	private UIAtlas m_fpAtlas;
	private UIAtlas m_helpAtlas;

	/// <summary>
	/// Tab buttons of the open window, indexed like the rows of m_btnSpriteNames; they are refilled
	/// each time the window is built.
	/// </summary>
	private GameObject[] m_btnsArray;
	/// <summary>
	/// Sub-tab buttons of the second tab's content, indexed like the rows of m_brBtnsSpriteName;
	/// they are refilled each time that tab is built.
	/// </summary>
	private GameObject[] m_brBtnsArray;

	/// <summary>
	/// Index of the tab now drawn as selected. onBtnClicked reads it first so it can restore that
	/// tab's normal sprites before switching.
	/// </summary>
	private int m_curBtnIndex;
	private int m_curBigRewardID;

	private GameObject m_curPanel;
	private GameObject m_curBigRewardPanel;

	/// <summary>
	/// One row per tab, in the order of the switch in onBtnClicked. Column 0 also names the button
	/// object. Columns 0 to 2 are the sprites passed to createImageButton and SetImageButtonValid,
	/// and column 3 is the sprite SetImageButtonInvalid uses to mark the tab as selected.
	/// </summary>
	private string[,] m_btnSpriteNames = {
        {"baseRuleBtn1","baseRuleBtn1","baseRuleBtn3","baseRuleBtn2"},
        {"bigRewardRule1","bigRewardRule1","bigRewardRule3","bigRewardRule2"},
        {"keyOper1","keyOper1","keyOper3","keyOper2"},
        {"rankBtn4","rankBtn4","rankBtn4","rankBtn2"},
    };

	/// <summary>
	/// One row per sub-tab, in the order of the switch in onBigRewardBtnClick. Columns 0 to 2 are
	/// the normal button sprites and column 3 is the selected look.
	/// </summary>
	private string[,] m_brBtnsSpriteName = {
        {"aniJackpotBtn1","aniJackpotBtn1","aniJackpotBtn3","aniJackpotBtn2"},
        {"sanLianFa1","sanLianFa1","sanLianFa3","sanLianFa2"},
        {"daSanYuan1","daSanYuan1","daSanYuan3","daSanYuan2"},
        {"daSiXi1","daSiXi1","daSiXi3","daSiXi2"},
    };

	public FpHelpPanel(GameObject parentPanel)
	{
		// Both atlases must be loaded before createHelpBtn runs, because the help button is drawn
		// from m_fpAtlas.
		this.m_parentPanel = NGUIComponentFactory.createPanel(parentPanel, "helpParentPanel", new Vector3(-4.211945f, -11.23199f, -3f), false);
		this.m_fpAtlas = SpriteAtlasManager.instance.getAtlas(0x6b);
		this.m_helpAtlas = SpriteAtlasManager.instance.getAtlas(0x6c);
		this.createHelpBtn();
		// The arrays are allocated after the help button exists. This is fine because they are
		// first used when the button is clicked, and construction has finished by then.
		this.m_btnsArray = new GameObject[4];
		this.m_brBtnsArray = new GameObject[4];
	}

	private void createHelpBtn()
	{
		GameObject helpBtn = NGUIComponentFactory.createImageButton(this.m_parentPanel, "helpBtn", this.m_fpAtlas,
            "playIntroBtn1", "playIntroBtn2", "playIntroBtn3", new Vector3(109f, 23f, 1f), new Vector3(-68.73755f, 349.3452f, 0f), null, null, true);
		// The click works as a toggle: an existing window is destroyed, otherwise a new one is
		// built from scratch.
		helpBtn.AddComponent<ButtonBaseBehaviour_mono>().clickHander = target =>
        {
            if (this.m_helpPanel != null)
            {
                UnityEngine.Object.Destroy(this.m_helpPanel);
            }
            else
            {
                this.m_helpPanel = NGUIComponentFactory.createPanel(this.m_parentPanel, "playIntroPanel", new Vector3(-515.2668f, 28.08042f, -8f), false);
                NGUIComponentFactory.createSprite<UISprite>(this.m_helpPanel, "helpBg", this.m_helpAtlas, "helpBg", new Vector3(463f, 552f, 1f), new Vector3(0f, 0f, 2f), UIWidget.Pivot.Center, false);
                UIAtlas atlas = SpriteAtlasManager.instance.getAtlas(100);
                GameObject closeBtn = NGUIComponentFactory.createButton(this.m_helpPanel, "btnClose", atlas, "btnClose", new Vector3(26f, 27f, 1f), new Vector3(212.0046f, 256.6625f, -2f), false);
                // Closing clears m_helpPanel, so the next help click builds the window again.
                closeBtn.AddComponent<ButtonBaseBehaviour_mono>().clickHander = this.onCloseBtnClick;
                // This must come after m_helpPanel is assigned, because the tab buttons and every
                // content panel are parented to it.
                this.createBtnGroup();
            }
        };
	}

	private void onCloseBtnClick(GameObject target)
	{
		if (this.m_helpPanel != null)
		{
			UnityEngine.Object.Destroy(this.m_helpPanel);
			this.m_helpPanel = null;
		}
	}

	private void createBtnGroup()
	{
		for (int i = 0; i < 4; i++)
		{
			// Tabs are spaced 110 apart from -164.1, so tabs 0 to 3 sit at x -164.1, -54.1, 55.9
			// and 165.9.
			GameObject btn = NGUIComponentFactory.createImageButton(this.m_helpPanel, this.m_btnSpriteNames[i, 0], this.m_helpAtlas, this.m_btnSpriteNames[i, 0], this.m_btnSpriteNames[i, 1], this.m_btnSpriteNames[i, 2], new Vector3(91f, 31f, 1f), new Vector3(-164.1033f + (i * 110f), 204.2819f, 0f), null, null, true);
			btn.AddComponent<ButtonBaseBehaviour_mono>().clickHander = this.onBtnClicked;
			this.m_btnsArray[i] = btn;
		}
		// The index is reset to 0 before the first simulated click. The array now holds new
		// buttons, so the restore step in onBtnClicked must point at one of them; tab 0's content
		// is then shown.
		this.m_curBtnIndex = 0;
		this.onBtnClicked(this.m_btnsArray[0]);
	}

	private void onBtnClicked(GameObject target)
	{
		// The old tab's normal sprites come back first. If target matches no tab, only this
		// restore happens and m_curBtnIndex keeps its value.
		UIImageButton imageButton = this.m_btnsArray[this.m_curBtnIndex].GetComponent<UIImageButton>();
		UnityUtils.SetImageButtonValid(imageButton, this.m_btnSpriteNames[this.m_curBtnIndex, 0], this.m_btnSpriteNames[this.m_curBtnIndex, 1], this.m_btnSpriteNames[this.m_curBtnIndex, 2]);
		for (int i = 0; i < this.m_btnsArray.Length; i++)
		{
			if (target == this.m_btnsArray[i])
			{
				if (this.m_curPanel != null)
				{
					UnityEngine.Object.Destroy(this.m_curPanel);
				}
				// The matched index picks the builder. The new panel replaces m_curPanel, so only
				// one tab's content exists at a time.
				switch (i)
				{
					case 0:
						this.m_curPanel = this.createBaseRulePanel();
						break;

					case 1:
						this.m_curPanel = this.createBigRewardRulePanel();
						break;

					case 2:
						this.m_curPanel = this.createKeyOperationPanel();
						break;

					case 3:
						this.m_curPanel = this.createRankPanel();
						break;
				}
				this.m_curBtnIndex = i;
				// The sprite in column 3 marks the new current tab, and the next click restores it
				// through the lines above.
				UnityUtils.SetImageButtonInvalid(this.m_btnsArray[this.m_curBtnIndex].GetComponent<UIImageButton>(), this.m_btnSpriteNames[this.m_curBtnIndex, 3]);
				break;
			}
		}
	}

	private GameObject createBaseRulePanel()
	{
		GameObject panel = NGUIComponentFactory.createPanel(this.m_helpPanel, "baseRulePanel", new Vector3(0f, 0f, 0f), false);
		NGUIComponentFactory.createSprite<UISprite>(panel, "playIntro", this.m_helpAtlas, "playIntro", new Vector3(433f, 440f, 1f), new Vector3(0f, -43.524f, -1f), UIWidget.Pivot.Center, false);
		return panel;
	}

	private GameObject createBigRewardRulePanel()
	{
		GameObject panel = NGUIComponentFactory.createPanel(this.m_helpPanel, "bigRewardPanel", new Vector3(0f, 0f, 0f), false);
		// The background is drawn first, and the sub-tab buttons and their content are placed over
		// it.
		NGUIComponentFactory.createSprite<UISprite>(panel, "bg", this.m_helpAtlas, "bigRewardBg", new Vector3(463f, 455f, 1f), new Vector3(-2.106079f, -43.52399f, 0f), UIWidget.Pivot.Center, false);
		for (int i = 0; i < 4; i++)
		{
			// Sub-tabs stack downward 35 apart, at y 123.29, 88.29, 53.29 and 18.29.
			GameObject btn = NGUIComponentFactory.createImageButton(panel, string.Format("bigRewardBtn{0}", i), this.m_helpAtlas, this.m_brBtnsSpriteName[i, 0], this.m_brBtnsSpriteName[i, 1], this.m_brBtnsSpriteName[i, 2], new Vector3(87f, 29f, 1f), new Vector3(-181.7712f, 123.2908f - (i * 35f), 0f), null, null, true);
			btn.AddComponent<ButtonBaseBehaviour_mono>().clickHander = this.onBigRewardBtnClick;
			this.m_brBtnsArray[i] = btn;
		}
		// Each rebuild of this tab resets the index and opens sub-tab 0, because the sub-tab array
		// was just refilled with new buttons.
		this.m_curBigRewardID = 0;
		this.onBigRewardBtnClick(this.m_brBtnsArray[this.m_curBigRewardID]);
		return panel;
	}

	private void onBigRewardBtnClick(GameObject target)
	{
		// This follows the same restore, replace and mark steps as onBtnClicked, using the sub-tab
		// table and m_curBigRewardPanel.
		UIImageButton imageButton = this.m_brBtnsArray[this.m_curBigRewardID].GetComponent<UIImageButton>();
		UnityUtils.SetImageButtonValid(imageButton, this.m_brBtnsSpriteName[this.m_curBigRewardID, 0], this.m_brBtnsSpriteName[this.m_curBigRewardID, 1], this.m_brBtnsSpriteName[this.m_curBigRewardID, 2]);
		for (int i = 0; i < this.m_brBtnsArray.Length; i++)
		{
			if (this.m_brBtnsArray[i] == target)
			{
				if (this.m_curBigRewardPanel != null)
				{
					UnityEngine.Object.Destroy(this.m_curBigRewardPanel);
				}
				switch (i)
				{
					case 0:
						// Sub-content is parented to the clicked button's parent rather than to
						// m_helpPanel.
						this.m_curBigRewardPanel = this.createAnimalJackpotPanel(target.transform.parent.gameObject);
						break;

					case 1:
						this.m_curBigRewardPanel = this.createSanLianFaPanel(target.transform.parent.gameObject);
						break;

					case 2:
						this.m_curBigRewardPanel = this.createDaSanYuanPanel(target.transform.parent.gameObject);
						break;

					case 3:
						this.m_curBigRewardPanel = this.createDaSiXiPanel(target.transform.parent.gameObject);
						break;
				}
				this.m_curBigRewardID = i;
				// The clicked sub-tab takes its column 3 sprite and becomes the one restored on
				// the next click.
				UnityUtils.SetImageButtonInvalid(this.m_brBtnsArray[i].GetComponent<UIImageButton>(), this.m_brBtnsSpriteName[this.m_curBigRewardID, 3]);
			}
		}
	}

	private GameObject createKeyOperationPanel()
	{
		GameObject panel = NGUIComponentFactory.createPanel(this.m_helpPanel, "keyOperationPanel", new Vector3(0f, 0f, 0f), false);
		NGUIComponentFactory.createSprite<UISprite>(panel, "keyIntrobg", this.m_helpAtlas, "keyIntro", new Vector3(465f, 453f, 1f), new Vector3(-2.106079f, -43.52399f, 0f), UIWidget.Pivot.Center, false);
		return panel;
	}

	private GameObject createRankPanel()
	{
		return null;
	}

	/// <summary>
	/// The four sub-content builders share one layout: an intro image at (42.76, 23.97) and a text
	/// image below it at y -137.49. Only the names and the text heights differ, which are 105, 61,
	/// 61 and 77.
	/// </summary>
	private GameObject createAnimalJackpotPanel(GameObject parentPanel)
	{
		GameObject panel = NGUIComponentFactory.createPanel(parentPanel, "AniJackpotPanel", new Vector3(0f, 0f, 0f), false);
		NGUIComponentFactory.createSprite<UISprite>(panel, "jackpotIntro", this.m_helpAtlas, "jackpotIntro", new Vector3(352f, 209f, 1f), new Vector3(42.75995f, 23.97271f, -1f), UIWidget.Pivot.Center, false);
		NGUIComponentFactory.createSprite<UISprite>(panel, "aniJackpotText", this.m_helpAtlas, "aniJackpotText", new Vector3(342f, 105f, 1f), new Vector3(46.26993f, -137.4873f, -1f), UIWidget.Pivot.Center, false);
		return panel;
	}

	private GameObject createSanLianFaPanel(GameObject parentPanel)
	{
		GameObject panel = NGUIComponentFactory.createPanel(parentPanel, "SLFPanel", new Vector3(0f, 0f, 0f), false);
		NGUIComponentFactory.createSprite<UISprite>(panel, "sanLianFaIntro", this.m_helpAtlas, "sanLianFaIntro", new Vector3(352f, 209f, 1f), new Vector3(42.75995f, 23.97271f, -1f), UIWidget.Pivot.Center, false);
		NGUIComponentFactory.createSprite<UISprite>(panel, "sanLianFaText", this.m_helpAtlas, "sanLianFaText", new Vector3(342f, 61f, 1f), new Vector3(46.26993f, -137.4873f, -1f), UIWidget.Pivot.Center, false);
		return panel;
	}

	private GameObject createDaSanYuanPanel(GameObject parentPanel)
	{
		GameObject panel = NGUIComponentFactory.createPanel(parentPanel, "DSYPanel", new Vector3(0f, 0f, 0f), false);
		NGUIComponentFactory.createSprite<UISprite>(panel, "daSanYuanIntro", this.m_helpAtlas, "daSanYuanIntro", new Vector3(352f, 209f, 1f), new Vector3(42.75995f, 23.97271f, -1f), UIWidget.Pivot.Center, false);
		NGUIComponentFactory.createSprite<UISprite>(panel, "daSanYuanText", this.m_helpAtlas, "daSanYuanText", new Vector3(342f, 61f, 1f), new Vector3(46.26993f, -137.4873f, -1f), UIWidget.Pivot.Center, false);
		return panel;
	}

	private GameObject createDaSiXiPanel(GameObject parentPanel)
	{
		GameObject panel = NGUIComponentFactory.createPanel(parentPanel, "DSSPanel", new Vector3(0f, 0f, 0f), false);
		NGUIComponentFactory.createSprite<UISprite>(panel, "daSiXiIntro", this.m_helpAtlas, "daSiXiIntro", new Vector3(352f, 209f, 1f), new Vector3(42.75995f, 23.97271f, -1f), UIWidget.Pivot.Center, false);
		NGUIComponentFactory.createSprite<UISprite>(panel, "daSiXiText", this.m_helpAtlas, "daSiXiText", new Vector3(342f, 77f, 1f), new Vector3(46.26993f, -137.4873f, -1f), UIWidget.Pivot.Center, false);
		return panel;
	}
}
