/*
 * Builds and runs a window that sells bullets in fixed batches of 100, 300 and 500 for gold coin.
 * Once the window's resources have loaded, it lays out a background and three coin tiles. Each
 * tile's cost label shows amount × cellScore × 1.02. It also adds the three buy buttons, a close
 * button and an info label whose text depends on cellScore. Whenever the window shows,
 * isActiveBuyBtn greys out and disables each of the 300 and 500 buttons the player can't afford
 * or, in TwoRMB rooms, can't fit under the daily limit. buyBullet repeats those checks on click,
 * then either buys and hides the window or opens one of three popups, which onHide destroys.
 */
using System;
using System.Collections;
using UnityEngine;

public class BuyBulletWindowBehaviour_mono : WindowBaseBehaviour_mono 
{
	/// <summary>
	/// Only createAutoBuy assigns this. Its state change writes straight into
	/// m_gameStatistic.localAutoBuy.
	/// </summary>
	private UICheckbox m_cbAutoBuy;

	private UICheckbox[] m_cbPriceTypes;

	private UISprite m_coinItemHoverMask;

	private GameObject m_coinItemSelectedBorder;

	private UILabel m_lbLevelUpPrompt;

	private UILabel m_lbNextLevelGift;

	private UILabel m_lbCoinNotReturn;

	/// <summary>
	/// Holds the three BuyBulletCoinItem_mono tiles in the order 100, 300, 500. createCoinItem
	/// fills it and changePriceType walks it.
	/// </summary>
	private ArrayList m_coinItems;

	private BuyBulletCoinItem_mono m_currentCoinItem;

	/// <summary>
	/// Set to GoldCoin in Awake and passed to every buyBullet purchase; only changePriceType alters
	/// it afterwards.
	/// </summary>
	private GlobalDef.PriceType m_currentPriceType;

	private UILabel m_autoBuyLowerLimitGameCoin;

	private UILabel m_autoButLowerLimitGoldCoin;

	/// <summary>
	/// Popup handle. This field and the two popup fields below are non-null while their panel
	/// exists. The create methods rely on that to return early instead of stacking a second copy.
	/// </summary>
	private GameObject m_notEnoughtGcPanel;

    /// <summary>
    /// Background sprites of the 300 and 500 buttons. setBtnColorAndEnable tints them and toggles
    /// the collider on their parent button. The 100 button keeps no handle, so isActiveBuyBtn never
    /// greys it out.
    /// </summary>
    private UISlicedSprite m_buyBtn300SlicedSprite;
    private UISlicedSprite m_buyBtn500SlicedSprite;

    private GameObject m_notiveBulletLimitPanel;
    private GameObject m_muchBulletTipsPanel;

    private UILabel m_infoLab;

    //无赠送时代币个数
    public static int s_curCoinNumWithoutGift = 0;

    protected override void Awake()
	{
		base.Awake();
		m_currentPriceType = GlobalDef.PriceType.GoldCoin;
		// Requires a UIAnchor already attached to this object; GetComponent adds none.
		base.gameObject.GetComponent<UIAnchor>().depthOffset = -0.35f;
	}
	
	protected override int windowID
	{
		get
		{
			return 1000;
		}
	}

	protected override void windowResLoadComplete()
	{
		base.windowResLoadComplete();
		UIAtlas atlas = SpriteAtlasManager.instance.getAtlas(101);
		createBackground(atlas);
		createCoinItem(atlas);
		createButtonGroup(atlas);
		createCloseButton(atlas);

        string tmpStr = string.Empty;

        // The info text depends on the room's cellScore, and any other value leaves it empty. For
        // TwoRMB it shows the remaining daily allowance, NotiveBulletMax − CurNotiveBullet; for
        // example, 1000 − 300 gives 700. onShow rewrites this text because the allowance shrinks
        // after each purchase.
        switch (m_gameStatistic.cellScore)
        {
            case (int)CellScore_E.ThirtyRMB:
                tmpStr = "10 元购K秀赠 100 万金币 \n 即可购 100 代币,畅玩推金币！";
                break;
            case (int)CellScore_E.SixRMB:
                tmpStr = "5 元购K秀赠 50 万金币 \n 即可购 200 代币,畅玩推金币！";
                break;
            case (int)CellScore_E.TwoRMB:
                tmpStr = string.Format("当前可购买代币数量为{0}枚,每日刷新。\n 2000倍以上房间可无限畅玩！", (m_gameStatistic.NotiveBulletMax - m_gameStatistic.CurNotiveBullet));
                break;
        }


        m_infoLab = NGUIComponentFactory.createLabel(
            gameObject,
            "IntroLab",
            GlobalFont.font,
            new Vector3(-0.7040054f, -84.28789f, -1f),
            0,
            UIWidget.Pivot.Center,
            25,
            4294967040u,
            UILabel.Effect.None,
            4282927176u,
            true).GetComponent<UILabel>();
        m_infoLab.text = tmpStr;
	}

	/// <summary>
	/// Creates three buy buttons with the same sprite and size, 126 to 130 units apart. Each click
	/// handler captures its fixed amount and calls buyBullet.
	/// </summary>
	private void createButtonGroup(UIAtlas atlas)
	{
		NGUIComponentFactory.createButton(base.gameObject, "btnBuy100", atlas, "btnBuy", new Vector3(83f, 37f, 1f), new Vector3(-126.576f, -18.576f, 0f), false).AddComponent<ButtonBaseBehaviour_mono>().clickHander = delegate(GameObject target)
		{
			buyBullet(100);
		};
		GameObject gameObject = NGUIComponentFactory.createButton(base.gameObject, "btnBuy300", atlas, "btnBuy", new Vector3(83f, 37f, 1f), new Vector3(-0.931959f, -18.576f, 0f), false);
        // Expects the factory-made button to have a child named Background. The sprite found there
        // is what isActiveBuyBtn tints.
        m_buyBtn300SlicedSprite = gameObject.transform.FindChild("Background").gameObject.GetComponent<UISlicedSprite>();
		gameObject.AddComponent<ButtonBaseBehaviour_mono>().clickHander = delegate
		{
			buyBullet(300);
		};
		gameObject = NGUIComponentFactory.createButton(base.gameObject, "btnBuy500", atlas, "btnBuy", new Vector3(83f, 37f, 1f), new Vector3(129.2679f, -18.576f, 0f), false);
        m_buyBtn500SlicedSprite = gameObject.transform.FindChild("Background").gameObject.GetComponent<UISlicedSprite>();
		gameObject.AddComponent<ButtonBaseBehaviour_mono>().clickHander = delegate
		{
			buyBullet(500);
		};
	}

	/// <summary>
	/// Checks and performs a purchase of amount bullets. The required gold is cellScore × amount ×
	/// 1.02; with cellScore 2 and amount 300, the player needs at least 612. In TwoRMB rooms two
	/// more gates apply before buying, and other rooms buy directly.
	/// </summary>
	private void buyBullet(int amount)
	{
        // The guide animation plays on every click, whether or not the purchase goes through.
        if (GameKernalObjects.s_guiImplMgr.playGuide != null)
        {
            GameKernalObjects.s_guiImplMgr.playGuide.ShowAttackAnim();
        }

        PlayerInfo tmpPlayer = m_gameStatistic.getLocalPlayer();
        if (tmpPlayer.userData.lGoldCoin >= m_gameStatistic.cellScore * amount * 1.02f)
		{
            if (m_gameStatistic.cellScore == (int)CellScore_E.TwoRMB)
            {
                // First gate: held bullets plus the batch may not exceed the cap. With a cap of
                // 1000, holding 800 and asking for 300 opens the too-much panel.
                if (tmpPlayer.bulletLeft + amount > m_gameStatistic.NotiveBulletMax)
                {
                    //超上限 去购买代币超过每日可购买上限时，需要弹出提示
                    tooMuchBulletCanNotBuy();
                }
                else
                {
                    // Second gate: what remains of today's allowance must cover the batch.
                    // CurNotiveBullet is raised only after a successful buy, so later checks and
                    // the info text see the new total.
                    if (m_gameStatistic.NotiveBulletMax - m_gameStatistic.CurNotiveBullet >= amount)
                    {
                        tmpPlayer.buyBullet(amount, m_currentPriceType);
                        hide();
                        m_gameStatistic.CurNotiveBullet += amount;
                    }
                    else
                    {
                        createNotiveBulletLimit();
                    }
                }
            }
            else
            {
                tmpPlayer.buyBullet(amount, m_currentPriceType);
                hide();
            }
		}
		else if(!tmpPlayer.isVerifyAccount)
		{
			createNotEnoughBuyMsgBox();
		}
	}

    /// <summary>
    /// 创建代币超过限制提示
    /// </summary>
    private void createNotiveBulletLimit()
    {
        // Keeps a single copy of the panel. Once Destroy has run, Unity's overloaded null check
        // treats the field as null, so the panel can be rebuilt.
        if (m_notiveBulletLimitPanel != null) return;

        UIAtlas atlas = SpriteAtlasManager.instance.getAtlas(200);
        m_notiveBulletLimitPanel = NGUIComponentFactory.createPanel(base.gameObject, "notiveBulletLimit", new Vector3(0f, 93.13988f, 0f), false);
        NGUIComponentFactory.createSprite<UISprite>(m_notiveBulletLimitPanel, "background", atlas, "updateWin", new Vector3(0f, 0f, -2f), UIWidget.Pivot.Center, true);
        NGUIComponentFactory.createSprite<UISprite>(m_notiveBulletLimitPanel, "tips", atlas, "tips", new Vector3(0f, 70.59612f, -2f), UIWidget.Pivot.Center, true);
        GameObject obj5 = NGUIComponentFactory.createLabel(m_notiveBulletLimitPanel, "bulletLimit", GlobalFont.font, new Vector3(0f, 0f, -3f), 0, UIWidget.Pivot.Center, 20, 4294967040u, UILabel.Effect.None, 4282927176u, true);
        UILabel component = obj5.GetComponent<UILabel>();
        // Quotes NotiveBulletMax as the most that can be bought the next day.
        component.text = string.Format("您已超出当前可购买代币量,\n明日可最多购买{0}枚代币。\n2000倍以上房间可无限畅玩！", m_gameStatistic.NotiveBulletMax);

        obj5 = NGUIComponentFactory.createButton(m_notiveBulletLimitPanel, "confirmBtn", atlas, "confirmBtn", new Vector3(93f, 41f, 1f), new Vector3(0f, -60.58821f, -2f), true);
        // Confirm destroys only the popup; the buy window stays open.
        obj5.AddComponent<ButtonBaseBehaviour_mono>().clickHander = delegate(GameObject target)
        {
            if (target != null)
            {
                GameObject.Destroy(m_notiveBulletLimitPanel);
            }
        };
    }

    /// <summary>
    /// Shown when held bullets plus the batch would exceed NotiveBulletMax. It has the same layout
    /// as the limit popup, with two buttons. Confirm only closes the popup. Balance, drawn from
    /// atlas 105, calls the GUI manager's balance handler, hides this window and destroys the
    /// popup.
    /// </summary>
    private void tooMuchBulletCanNotBuy()
    {
        if (m_muchBulletTipsPanel != null) return;

        UIAtlas atlas = SpriteAtlasManager.instance.getAtlas(200);
        m_muchBulletTipsPanel = NGUIComponentFactory.createPanel(base.gameObject, "tooMuchBulletLimit", new Vector3(0f, 93.13988f, 0f), false);
        NGUIComponentFactory.createSprite<UISprite>(m_muchBulletTipsPanel, "background", atlas, "updateWin", new Vector3(0f, 0f, -2f), UIWidget.Pivot.Center, true);
        NGUIComponentFactory.createSprite<UISprite>(m_muchBulletTipsPanel, "tips", atlas, "tips", new Vector3(0f, 70.59612f, -2f), UIWidget.Pivot.Center, true);
        GameObject obj5 = NGUIComponentFactory.createLabel(m_muchBulletTipsPanel, "bulletLimit", GlobalFont.font, new Vector3(0f, 0f, -3f), 0, UIWidget.Pivot.Center, 20, 4294967040u, UILabel.Effect.None, 4282927176u, true);
        UILabel component = obj5.GetComponent<UILabel>();
        component.text = string.Format("抱歉,你所持有代币超过{0}上限。\n请结算后,再进行购买。\n2000倍以上房间可无限畅玩！", m_gameStatistic.NotiveBulletMax);

        obj5 = NGUIComponentFactory.createButton(m_muchBulletTipsPanel, "confirmBtn", atlas, "confirmBtn", new Vector3(93f, 41f, 1f), new Vector3(70f, -57.82019f, -2f), true);
        obj5.AddComponent<ButtonBaseBehaviour_mono>().clickHander = delegate(GameObject target)
        {
            if (target != null)
            {
                GameObject.Destroy(m_muchBulletTipsPanel);
            }
        };
        UIAtlas atlasTmp = SpriteAtlasManager.instance.getAtlas(105);
        obj5 = NGUIComponentFactory.createButton(m_muchBulletTipsPanel, "balanceBtn", atlasTmp, "balanceBtn", new Vector3(93f, 41f, 1f), new Vector3(-70f, -57.82019f, -2.05f), true);
        obj5.AddComponent<ButtonBaseBehaviour_mono>().clickHander = delegate(GameObject target)
        {
            if (target != null)
            {
                GameKernalObjects.s_guiImplMgr.onBtnBalanceClick(null);
                hide();
                // Checks that the popup still exists before destroying it, since it may already be
                // gone by this point.
                if (m_muchBulletTipsPanel != null)
                {
                    UnityEngine.Object.Destroy(m_muchBulletTipsPanel);
                }
            }
        };
    }

    /// <summary>
    /// Popup for insufficient gold. It shows the gold needed for the smallest batch, 100 ×
    /// cellScore × 1.02; for example, cellScore 6 gives 612. Close, recharge and cancel all destroy
    /// the popup.
    /// </summary>
    private void createNotEnoughBuyMsgBox()
	{
		if (m_notEnoughtGcPanel != null)
		{
			return;
		}
		UIAtlas atlas = SpriteAtlasManager.instance.getAtlas(101);
		m_notEnoughtGcPanel = NGUIComponentFactory.createPanel(base.gameObject, "NEbuyPanel", new Vector3(0f, 0f, -2f), false);
		NGUIComponentFactory.createSprite<UISprite>(m_notEnoughtGcPanel, "NEBg", atlas, "noEnoughGoldCoinBg", new Vector3(0f, 0f, 0f), UIWidget.Pivot.Center, true);
		GameObject gameObject = NGUIComponentFactory.createLabel(m_notEnoughtGcPanel, "minGoldCoin", GlobalFont.font, new Vector3(-38.61192f, -20.7602f, -1f), 0, UIWidget.Pivot.Center, 13, 4294967040u, UILabel.Effect.None, 4282927176u, true);
		UILabel component = gameObject.GetComponent<UILabel>();
		component.text = string.Format("{0}金币", 100 * m_gameStatistic.cellScore * 1.02f);
		gameObject = NGUIComponentFactory.createButton(m_notEnoughtGcPanel, "NEBuyClose", atlas, "btnClose", new Vector3(26f, 27f, 1f), new Vector3(124.38f, 66.33596f, 0f), false);
		gameObject.AddComponent<ButtonBaseBehaviour_mono>().clickHander = delegate(GameObject target)
		{
			if (m_notEnoughtGcPanel != null)
			{
				UnityEngine.Object.Destroy(m_notEnoughtGcPanel);
			}
		};
		gameObject = NGUIComponentFactory.createButton(m_notEnoughtGcPanel, "NERecharge", atlas, "btnRecharge", new Vector3(89f, 37f, 1f), new Vector3(-68.44785f, -54.55997f, 0f), false);
		gameObject.AddComponent<ButtonBaseBehaviour_mono>().clickHander = delegate
		{
			// Opens the external payment page in the system browser before closing the popup.
			Application.OpenURL("http://pay.example/balance/VoucherIndex.aspx");
			if (m_notEnoughtGcPanel != null)
			{
				UnityEngine.Object.Destroy(m_notEnoughtGcPanel);
			}
		};
		gameObject = NGUIComponentFactory.createButton(m_notEnoughtGcPanel, "NECancel", atlas, "cancel", new Vector3(89f, 37f, 1f), new Vector3(67.18392f, -54.55997f, 0f), false);
		gameObject.AddComponent<ButtonBaseBehaviour_mono>().clickHander = delegate
		{
			if (m_notEnoughtGcPanel != null)
			{
				UnityEngine.Object.Destroy(m_notEnoughtGcPanel);
			}
		};
	}

	/// <summary>
	/// Like buyBullet, first plays the guide animation if a guide is active, then hides the window.
	/// </summary>
	private void createCloseButton(UIAtlas atlas)
	{
		NGUIComponentFactory.createButton(base.gameObject, "btnClose", atlas, "btnClose", new Vector3(26f, 27f, 1f), new Vector3(207f, 193.8678f, -1f), true).AddComponent<ButtonBaseBehaviour_mono>().clickHander = delegate(GameObject target)
		{
            if (GameKernalObjects.s_guiImplMgr.playGuide != null)
            {
                GameKernalObjects.s_guiImplMgr.playGuide.ShowAttackAnim();
            }

            hide();
		};
	}

	/// <summary>
	/// Checkbox whose every state change is mirrored into m_gameStatistic.localAutoBuy.
	/// </summary>
	private void createAutoBuy(UIAtlas atlas)
	{
		m_cbAutoBuy = NGUIComponentFactory.createCheckBox(base.gameObject, "cbAutoBuy", atlas, "checkBoxBg", "checkBoxMark", GlobalFont.font, string.Empty, new Vector3(-184.16f, -16.16f, -1f), 12, 4294356224u).GetComponent<UICheckbox>();
		m_cbAutoBuy.onStateChange = delegate(bool state)
		{
			m_gameStatistic.localAutoBuy = state;
		};
	}

	/// <summary>
	/// Builds one tile per batch size in the order 100, 300, 500. x starts at −126 and steps by
	/// 126, so tiles sit at −126, 0 and 126, matching the buy buttons below them. Each tile gets a
	/// sprite named coinItem0 to coinItem2 from the atlas, plus number, gift and cost labels, all
	/// handed to a BuyBulletCoinItem_mono.
	/// </summary>
	private void createCoinItem(UIAtlas atlas)
	{
		m_coinItems = new ArrayList();
		int[] array = new int[]
		{
			100,
			300,
			500
		};

        // The loop bound 3 must stay equal to the length of the batch array above.
        for (int index = 0; index < 3; index++)
		{
			GameObject coinItem = NGUIComponentFactory.createSprite<UISprite>(base.gameObject, string.Format("coinItem{0}_background", index + 1), atlas, "coinItem" + index, new Vector3(108f, 112f, 1f), new Vector3((float)(-126 + index*126), 91.88399f, 0f), UIWidget.Pivot.Center, true);
            GameObject coinNumObj = NGUIComponentFactory.createLabel(base.gameObject, string.Format("coinItem{0}_lbCoinNum", index + 1), GlobalFont.font, new Vector3((float)(-126 + index * 126), 140f, -2f), 0, UIWidget.Pivot.Center, 18, 4294954308u, UILabel.Effect.Outline, 4289789952u, true);
			UILabel coinNumLabel = coinNumObj.GetComponent<UILabel>();
			GameObject coinGiftObj = NGUIComponentFactory.createLabel(base.gameObject, string.Format("coinItem{0}_lbCoinGift", index + 1), GlobalFont.font, new Vector3((float)(-126 + index * 126), 122f, -2f), 0, UIWidget.Pivot.Center, 18, 4294770962u, UILabel.Effect.Outline, 4278190080u, true);
			UILabel coinGiftLabel = coinGiftObj.GetComponent<UILabel>();
            GameObject costObj = NGUIComponentFactory.createLabel(base.gameObject, string.Format("coinItem{0}_lbCost", index + 1), GlobalFont.font, new Vector3((float)(-126 + index * 126), 45.84264f, -2f), 0, UIWidget.Pivot.Center, 16, 4294901251u, UILabel.Effect.Outline, 4278190080u, true);
            UILabel costLabel = costObj.GetComponent<UILabel>();
			BuyBulletCoinItem_mono buyBulletCoinItem_mono = coinItem.AddComponent<BuyBulletCoinItem_mono>();
			buyBulletCoinItem_mono.setProperties(coinItem, 0, coinNumLabel, coinGiftLabel, costLabel);
			// Stores the tile's base batch size, taken from the same array the cost is computed
			// from.
			buyBulletCoinItem_mono.coinNumWithoutGift = array[index];

            //消耗 100 金币
            costLabel.text = string.Format("消耗 {0} 金币", array[index] * m_gameStatistic.cellScore * 1.02f);

            m_coinItems.Add(buyBulletCoinItem_mono);
        }
	}

	private void createBackground(UIAtlas atlas)
	{
		NGUIComponentFactory.createSprite<UISlicedSprite>(base.gameObject, "background", atlas, "baclground", new Vector3(465f, 365f, 1f), new Vector3(0f, 37f, 0f), UIWidget.Pivot.Center, true);
	}
    /// <summary>
    /// Sets the button states the first time the window is shown.
    /// </summary>
    protected override void onFirstShow()
    {
        base.onFirstShow();
        isActiveBuyBtn();
    }

    /// <summary>
    /// 判断-300，-500按钮是否显示
    /// </summary>
    private void isActiveBuyBtn()
    {
        // Skipped when Com.isStandaloneEnabled is set, leaving the buttons in whatever state they
        // last had.
        if (Com.isStandaloneEnabled) return;

        PlayerInfo playerInfo = m_gameStatistic.getLocalPlayer();
        if (playerInfo != null)
        {
            if (500 * m_gameStatistic.cellScore * 1.02f > playerInfo.userData.lGoldCoin)
            {
                setBtnColorAndEnable(m_buyBtn500SlicedSprite, new Color(0.5f, 0.5f, 0.5f, 1f), false);
            }
            else
            {
                setBtnColorAndEnable(m_buyBtn500SlicedSprite, new Color(1f, 1f, 1f, 1f), true);
            }

            if (300 * m_gameStatistic.cellScore * 1.02f > playerInfo.userData.lGoldCoin)
            {
                setBtnColorAndEnable(m_buyBtn300SlicedSprite, new Color(0.5f, 0.5f, 0.5f, 1f), false);
            }
            else
            {
                setBtnColorAndEnable(m_buyBtn300SlicedSprite, new Color(1f, 1f, 1f, 1f), true);
            }

            if (m_gameStatistic.cellScore == (int)CellScore_E.TwoRMB)
            {
                // Re-evaluated only when affordable, so a button greyed in the first pass stays
                // grey.
                if (500 * m_gameStatistic.cellScore * 1.02f <= playerInfo.userData.lGoldCoin)
                {
                    if (m_gameStatistic.NotiveBulletMax - m_gameStatistic.CurNotiveBullet < 500)
                    {
                        setBtnColorAndEnable(m_buyBtn500SlicedSprite, new Color(0.5f, 0.5f, 0.5f, 1f), false);
                    }
                    else
                    {
                        if (playerInfo.bulletLeft + 500 <= m_gameStatistic.NotiveBulletMax)
                        {
                            setBtnColorAndEnable(m_buyBtn500SlicedSprite, new Color(1f, 1f, 1f, 1f), true);
                        }
                        else
                        {
                            setBtnColorAndEnable(m_buyBtn500SlicedSprite, new Color(0.5f, 0.5f, 0.5f, 1f), false);
                        }
                    }
                }

                if (300 * m_gameStatistic.cellScore * 1.02f <= playerInfo.userData.lGoldCoin)
                {
                    if (m_gameStatistic.NotiveBulletMax - m_gameStatistic.CurNotiveBullet < 300)
                    {
                        setBtnColorAndEnable(m_buyBtn300SlicedSprite, new Color(0.5f, 0.5f, 0.5f, 1f), false);
                    }
                    else
                    {
                        if (playerInfo.bulletLeft + 300 <= m_gameStatistic.NotiveBulletMax)
                        {
                            setBtnColorAndEnable(m_buyBtn300SlicedSprite, new Color(1f, 1f, 1f, 1f), true);
                        }
                        else
                        {
                            setBtnColorAndEnable(m_buyBtn300SlicedSprite, new Color(0.5f, 0.5f, 0.5f, 1f), false);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Tints the sprite and toggles the BoxCollider on its parent button object. NGUI delivers
    /// clicks through that collider, so a disabled one blocks the click handler.
    /// </summary>
    private void setBtnColorAndEnable(UISprite spr, Color color, bool enabled)
    {
        spr.color = color;
        spr.transform.parent.gameObject.GetComponent<BoxCollider>().enabled = enabled;
    }

    /// <summary>
    /// The button state is refreshed both before and after the show transition, so gold or bullet
    /// changes made meanwhile are reflected.
    /// </summary>
    protected override void onWindowShowBefore(ObjectFading fading)
    {
        base.onWindowShowBefore(fading);
        isActiveBuyBtn();
    }

    protected override void onWindowShowAfter(ObjectFading fading)
    {
        base.onWindowShowAfter(fading);
        isActiveBuyBtn();
    }

    /// <summary>
    /// In TwoRMB rooms, recomputes the allowance text because CurNotiveBullet may have grown since
    /// the window was built.
    /// </summary>
    protected override void onShow()
    {

        if (m_gameStatistic.cellScore == (int)CellScore_E.TwoRMB)
        {
            m_infoLab.text = string.Format("当前可购买代币数量为{0}枚,每日刷新。\n 2000倍以上房间可无限畅玩！", (m_gameStatistic.NotiveBulletMax - m_gameStatistic.CurNotiveBullet));
        }
    }

    /// <summary>
    /// Destroys any open popup so none lingers into the next show. The create methods then see null
    /// fields and rebuild.
    /// </summary>
    protected override void onHide()
	{
		if (m_notEnoughtGcPanel != null)
		{
			UnityEngine.Object.Destroy(m_notEnoughtGcPanel);
        }

        if (m_notiveBulletLimitPanel != null)
        {
            UnityEngine.Object.Destroy(m_notiveBulletLimitPanel);
        }

        if (m_muchBulletTipsPanel != null)
        {
            UnityEngine.Object.Destroy(m_muchBulletTipsPanel);
        }
	}

	/// <summary>
	/// Stores the type used by later purchases and passes it to each coin tile in m_coinItems.
	/// </summary>
	private void changePriceType(GlobalDef.PriceType priceType)
	{
		m_currentPriceType = priceType;
        foreach (BuyBulletCoinItem_mono buyBulletCoinItem_mono in m_coinItems)
		{
			buyBulletCoinItem_mono.setPriceType(priceType);
		}
	}
}
