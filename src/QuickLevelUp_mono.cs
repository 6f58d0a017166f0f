/*
 * Runs a single quick level-up window that offers low-level players a gold gift bag paid in K
 * coins, and links to outside top-up and payment-signing pages. Game-info events keep the K-coin
 * balance and the player's level in fields. An experience change for the local chair can open the
 * window on view one. Once window resources load, the code builds the background, then view one,
 * then view two; each show sends a remote package, opens the view named by m_viewMark, and
 * afterwards works out which buttons are usable from level, balance and signing state. Purchase
 * results arrive through completeTradeTip, which lays an animated tip panel over the window.
 */
using UnityEngine;
using Games.GlobalDefine;
using Games.UserInfo;

public class QuickLevelUp_mono : WindowBaseBehaviour_mono, IGameInfoSubscriber
{
    /// <summary>
    /// Set to the latest instance in Awake and null until then, so callers of instance must allow
    /// for null.
    /// </summary>
    private static QuickLevelUp_mono m_instance;

    private UIAtlas m_quickLvUpAtals;
    private GameObject m_viewOne;
    private GameObject m_viewTwo;
    private GameObject m_buyGiftBagBtn;
    private GameObject m_bindingBtn;
    private GameObject m_unBindingBtn;
    private GameObject m_SpielLadenBtn;
    private UILabel m_kCoinLabel;
    private UILabel m_alipayAccount;
    /// <summary>
    /// Balance fed by PlayerCome and PlayerScoreChanged; btnStateChange compares it with 49 to
    /// decide whether the gift bag can be bought.
    /// </summary>
    private double m_kCoinNums;
    /// <summary>
    /// Copy of the signed state taken in btnStateChange; the binding, unbinding and redeem click
    /// handlers read it, so it is only current after the view has been refreshed.
    /// </summary>
    private bool m_isBinding;
    /// <summary>
    /// Selects the view onWindowShowBefore opens: 1 is view one, 2 is view two, and any other value
    /// leaves both panels as they are.
    /// </summary>
    private int m_viewMark;
    /// <summary>
    /// Level derived from experience in GameExpChanged; stays 0 until the first such event for the
    /// local chair.
    /// </summary>
    private int m_playerLv;
    /// <summary>
    /// The one live result-tip panel, or null; a new tip or a hide destroys the old one first.
    /// </summary>
    private GameObject m_completeTrade;

    public void gameInfoChanged(int chairID, GameInfoChangeTypeCode typCode, object param = null)
    {
        switch (typCode)
        {
            // PlayerCome stores the balance but leaves the label alone; the label picks up
            // m_kCoinNums only when view two is built.
            case GameInfoChangeTypeCode.PlayerCome:
                if (chairID == m_gameStatistic.mechairID)
                {
                    // param must hold a tagUserData here; any other type makes the cast throw.
                    GlobalDef.tagUserData userData = (GlobalDef.tagUserData)param;
                    m_kCoinNums = userData.dbKCoin;
                }
                break;
            // Score changes are the only event that refreshes the visible balance, and only once
            // view two has created the label.
            case GameInfoChangeTypeCode.PlayerScoreChanged:
                if (chairID == m_gameStatistic.mechairID)
                {
                    GlobalDef.tagUserScore userScore = (GlobalDef.tagUserScore)param;
                    m_kCoinNums = userScore.dKCoin;
                    if (null != m_kCoinLabel)
                    {
                        m_kCoinLabel.text = "[ffff00]当前拥有K币：" + m_kCoinNums.ToString();
                    }           
                }
                break;
            case GameInfoChangeTypeCode.GameExpChanged:
                if(chairID == m_gameStatistic.mechairID)
                {
                    // Verified players return before the level is recomputed, so m_playerLv keeps
                    // its old value for them and this path never opens the window.
                    PlayerInfo playerInfo = GameStatics.instance.getLocalPlayer();
                    if (playerInfo != null && playerInfo.isVerifyAccount)//认证用户不显示
                    {
                        return; 
                    }
                    // param carries the new experience as a boxed int, which is mapped to a level.
                    m_playerLv = LevelConstraint.instance.getLevelByExp((int)param);
                    // Opens the window only when game init has finished, the one-key flag is still
                    // set, neither the pull-out nor the play guide is on screen, the level is 1 to
                    // 4 and the mouse is free. Example: experience that maps to level 5 fails the
                    // range test and nothing opens.
                    if (GameStatics.instance.gameInitFinsh && TipsConfig.instance.mOneKeyLvUp && null == GameKernalObjects.s_guiImplMgr.m_pullarShow && null == GameKernalObjects.s_guiImplMgr.playGuide
                        && (m_playerLv >= 1 && m_playerLv < 5) && GameLogicUtil.IsMouseFree())
                    {
                        Debug.Log("Log : QuickLvUp : entry show QuickLvWnd : m_playerLv = " + m_playerLv + ", Log 182 --TL ");
                        // The flag is cleared before the hidden check, so this pop-up fires at
                        // most once until something sets the flag again, even when the window was
                        // already visible.
                        TipsConfig.instance.mOneKeyLvUp = false;
                        if (isHide())
                        {
                            showView(1);
                        }
                    }
                }
                break;
        }
    }

    protected override int windowID
    {
        get { return 1016; }
    }

    //单例
    public static QuickLevelUp_mono instance
    {
        get{ return m_instance; }
    }

    protected override void Awake()
    {
        base.Awake();
        
        // Whichever instance wakes last becomes the singleton.
        m_instance = this;

        // Because the subscription starts here, gameInfoChanged can arrive before resources load;
        // that is why the score handler checks the label for null.
        GameStatics.instance.addGameInfoSubscriber(this);

        //调整层次以保证功能正常运行
        gameObject.GetComponent<UIAnchor>().depthOffset = -0.35f;

        // Nulling the views makes btnStateChange return early until windowResLoadComplete builds
        // them.
        m_quickLvUpAtals = null;
        m_viewOne = null;
        m_viewTwo = null;
        m_buyGiftBagBtn = null;
        m_kCoinLabel = null;
        m_kCoinNums = 0;
        m_viewMark = 0;
        m_playerLv = 0;
        m_isBinding = false;
        m_completeTrade = null;
    }

    void Start()
    {
    }

    void Update()
    {
	    
    }

    protected override void windowResLoadComplete()
    {
        base.windowResLoadComplete();
        
        // The atlas must be fetched before the builders run, because every sprite and button below
        // is drawn from it.
        m_quickLvUpAtals = SpriteAtlasManager.instance.getAtlas(269);
        createBg();
        createViewOne();
        createViewTwo();
    }

    public void showView(int viewMark)
    {
        // Only records the target view; the switch itself happens in onWindowShowBefore during the
        // base show.
        m_viewMark = viewMark;
        show();   
    }

    private void createBg()
    {
        // The background stretches to the screen width at a fixed height of 768.
        NGUIComponentFactory.createSprite<UISprite>(gameObject, "getbg2", m_quickLvUpAtals, "getbg2", new Vector3(Screen.width, 768, 1),
                                                    new Vector3(0, 0, 1), UIWidget.Pivot.Center, false);
    }

    private void createViewOne()
    {
        m_viewOne = NGUIComponentFactory.createPanel(gameObject, "viewOne", Vector3.zero, false);

        NGUIComponentFactory.createSprite<UISprite>(m_viewOne, "viewOneBg", m_quickLvUpAtals, "viewOneBg", new Vector3(0, 0, 0), UIWidget.Pivot.Center, true);

        GameObject closeBtn = NGUIComponentFactory.createButton(m_viewOne, "coloseBtn", m_quickLvUpAtals, "coloseBtn", new Vector3(27, 27, 1), new Vector3(408, 192, -0.5f), true);
        ButtonBaseBehaviour_mono closeHander = closeBtn.AddComponent<ButtonBaseBehaviour_mono>();
        closeHander.clickHander = (GameObject target) => { hide(); };

        GameObject oneKeyLvBtn = NGUIComponentFactory.createImageButton(m_viewOne, "oneKeyLvUpBtn1", m_quickLvUpAtals, "oneKeyLvUpBtn2", "oneKeyLvUpBtn1", "oneKeyLvUpBtn3", new Vector3(1, 1, 1), new Vector3(0, -277, -0.5f), null, null, true);
        ButtonBaseBehaviour_mono oneKeyLvUpBtnHander = oneKeyLvBtn.AddComponent<ButtonBaseBehaviour_mono>();
        // The one-key button moves on to view two, which also refreshes the button states.
        oneKeyLvUpBtnHander.clickHander = (GameObject target) => { showViewTwo(); };

        // Both views start inactive until a show chooses one.
        m_viewOne.SetActive(false);
    }

    private void createViewTwo()
    {
        m_viewTwo = NGUIComponentFactory.createPanel(gameObject, "viewTwo", Vector3.zero, false);

        NGUIComponentFactory.createSprite<UISprite>(m_viewTwo, "viewTwoBg", m_quickLvUpAtals, "viewTwoBg", Vector3.zero, UIWidget.Pivot.Center, true);

        createViewTwoBtn();
        createViewTwoLabel();

        m_viewTwo.SetActive(false);
    }

    private void createViewTwoBtn()
    {
        GameObject closeBtn = NGUIComponentFactory.createButton(m_viewTwo, "coloseBtn", m_quickLvUpAtals, "coloseBtn", new Vector3(27, 27, 1), new Vector3(271, 247, -0.5f), true);
        ButtonBaseBehaviour_mono closeHander = closeBtn.AddComponent<ButtonBaseBehaviour_mono>();
        closeHander.clickHander = (GameObject target) => { hide(); };

        m_buyGiftBagBtn = NGUIComponentFactory.createImageButton(m_viewTwo, "buyGiftBagBtn1", m_quickLvUpAtals, "buyGiftBagBtn2", "buyGiftBagBtn1", "buyGiftBagBtn3", new Vector3(109, 54, 1), new Vector3(-63, 70, -0.5f), null, null, true);
        // Sends the purchase request only below level 5, then greys the button whatever the level,
        // so within the current showing a second click cannot resend. Example: at level 3 the
        // request goes out and the button greys; at level 5 the button only greys.
        m_buyGiftBagBtn.AddComponent<ButtonBaseBehaviour_mono>().clickHander = (GameObject target) =>
        {
            if (m_playerLv < 5)
            {
                IPCPackageWritter ipcPackage = new IPCPackageWritter(100, 1700);
                GameKernalObjects.remoteConnection.sendRemotePackage(ipcPackage);
            }
            SetImageButtonInvalid(m_buyGiftBagBtn.GetComponent<UIImageButton>(), "buyGiftBagBtn3");
        };

        //查看详情按钮
        GameObject checkDetailBtn = NGUIComponentFactory.createImageButton(m_viewTwo, "checkDetailBtn1", m_quickLvUpAtals, "checkDetailBtn2", "checkDetailBtn1", "checkDetailBtn3", new Vector3(99, 38, 1), new Vector3(205, 115, -0.5f), null, null, true);
        // The detail button goes back to view one.
        checkDetailBtn.AddComponent<ButtonBaseBehaviour_mono>().clickHander = (GameObject target) => { showViewOne(); };

        //付款须知按钮
        GameObject checkGuidBtn = NGUIComponentFactory.createImageButton(m_viewTwo, "payGuideBtn1", m_quickLvUpAtals, "payGuideBtn2", "payGuideBtn1", "payGuideBtn3", new Vector3(95, 34, 1), new Vector3(194, 7, -0.5f), null, null, true);
        // This button and the four top-up buttons below open outside web pages and leave the
        // window open.
        checkGuidBtn.AddComponent<ButtonBaseBehaviour_mono>().clickHander = (GameObject target) => { Application.OpenURL("http://www.gameportal.example/help/Detail.aspx?id=26"); };

        //网银充值按钮
        GameObject bankBtn = NGUIComponentFactory.createButton(m_viewTwo, "internetbankBtn1", m_quickLvUpAtals, "internetbankBtn1", new Vector3(154, 84, 1), new Vector3(-195, -58, -0.5f), true);
        bankBtn.AddComponent<ButtonBaseBehaviour_mono>().clickHander = (GameObject target) => { Application.OpenURL("http://www.gameportal.example/myPortal/balance/VoucherFirst_bank.aspx"); };

        //支付宝充值按钮
        GameObject alipayBtn = NGUIComponentFactory.createButton(m_viewTwo, "B_alipayBtn1", m_quickLvUpAtals, "B_alipayBtn1", new Vector3(154, 84, 1), new Vector3(-43, -58, -0.5f), true);
        alipayBtn.AddComponent<ButtonBaseBehaviour_mono>().clickHander = (GameObject target) => { Application.OpenURL("http://www.gameportal.example/myPortal/balance/VoucherFirst_alipay.aspx"); };

        //财富通充值按钮
        GameObject caifutongBtn = NGUIComponentFactory.createButton(m_viewTwo, "tenpayBtn1", m_quickLvUpAtals, "tenpayBtn1", new Vector3(154, 84, 1), new Vector3(110, -58, -0.5f), true);
        caifutongBtn.AddComponent<ButtonBaseBehaviour_mono>().clickHander = (GameObject target) => { Application.OpenURL("http://www.gameportal.example/myPortal/balance/VoucherFirst_tenpay.aspx"); };

        //更多支付方式按钮
        GameObject morePaywayBtn = NGUIComponentFactory.createButton(m_viewTwo, "morePaymentBtn1", m_quickLvUpAtals, "morePaymentBtn1", new Vector3(78, 81, 1), new Vector3(227, -56, -0.5f), true);
        morePaywayBtn.AddComponent<ButtonBaseBehaviour_mono>().clickHander = (GameObject target) => { Application.OpenURL("http://www.gameportal.example/myPortal/balance/VoucherIndex.aspx"); };

        //绑定按钮
        m_bindingBtn = NGUIComponentFactory.createImageButton(m_viewTwo, "bindingBtn1", m_quickLvUpAtals, "bindingBtn2", "bindingBtn1", "bindingBtn3", new Vector3(137, 34, 1), new Vector3(-175, -228, -0.5f), null, null, true);
        m_bindingBtn.AddComponent<ButtonBaseBehaviour_mono>().clickHander = (GameObject target) =>
        {
            // Signing is offered only while unbound; the local user id goes into the query string,
            // and the window closes after the page opens.
            if (!m_isBinding)
            {
                string url = "http://www.gameportal.example/myPortal78/balance/VoucherAlipayImmediatesign.aspx";
                url = string.Format("{0}?userid={1}", url, GameStatics.instance.getLocalPlayer().userData.dwUserID);
                Application.OpenURL(url);
                Debug.Log("log : m_bindingBtn : url = " + url + " --TL");
                hide();
            }
        };

        //解除绑定按钮
        m_unBindingBtn = NGUIComponentFactory.createImageButton(m_viewTwo, "unBindingBtn1", m_quickLvUpAtals, "unBindingBtn2", "unBindingBtn1", "unBindingBtn3", new Vector3(137, 34, 1), new Vector3(0, -228, -0.5f), null, null, true);
        m_unBindingBtn.AddComponent<ButtonBaseBehaviour_mono>().clickHander = (GameObject target) =>
        {
            // Unsigning uses the sign number stored in the local player's payment info; nothing
            // happens while unbound or when there is no local player.
            if (m_isBinding)
            {
                PlayerInfo playerInfo = GameStatics.instance.getLocalPlayer();
                if (playerInfo != null)
                {
                    string url = "http://www.gameportal.example/myPortal78/balance/VoucherAlipayImmediateunsign.aspx";
                    url = string.Format("{0}?external_sign_no={1}", url, playerInfo.aliPayInfo.signNo);
                    Application.OpenURL(url);
                    Debug.Log("log : m_unBindingBtn : url = " + url + " --TL");
                    hide();
                }                
            }
        };

        //兑换卡密按钮
        m_SpielLadenBtn = NGUIComponentFactory.createImageButton(m_viewTwo, "SpielLadenBtn1", m_quickLvUpAtals, "SpielLadenBtn2", "SpielLadenBtn1", "SpielLadenBtn3", new Vector3(137, 34, 1), new Vector3(175, -228, -0.5f), null, null, true);
        m_SpielLadenBtn.AddComponent<ButtonBaseBehaviour_mono>().clickHander = (GameObject target) =>
        {
            // Redeem has the same bound-only gate; its query carries the user id, a fixed quantity
            // of 5, the sign number, and zero kind and room ids.
            if (m_isBinding)
            {
                PlayerInfo playerInfo = GameStatics.instance.getLocalPlayer();
                if (playerInfo != null)
                {
                    string url = "http://www.gameportal.example/myPortal78/balance/VoucherAlipayImmediate.aspx";
                    url = string.Format("{0}?userid={1}&num={2}&external_sign_no={3}&kindid={4}&roomid={5}", url, playerInfo.userData.dwUserID, 5, playerInfo.aliPayInfo.signNo, 0, 0);
                    Application.OpenURL(url);
                    Debug.Log("log : m_SpielLadenBtn : url = " + url + " --TL");
                    hide();
                }
            }
        };
    }

    /// <summary>
    /// Most labels here are fixed text; only the balance, the account name and the payment account
    /// come from player data.
    /// </summary>
    private void createViewTwoLabel()
    {
        //K币数量
        UILabel giftPrice = NGUIComponentFactory.createLabel(m_viewTwo, "giftPrice", GlobalFont.font, new Vector3(-70, 193, -0.5f), 0, UIWidget.Pivot.Left, 20, uint.MaxValue, UILabel.Effect.None, uint.MaxValue).GetComponent<UILabel>();
        giftPrice.text = "[ffff00]49K币";

        //礼包价值
        UILabel giftWorth = NGUIComponentFactory.createLabel(m_viewTwo, "giftWorth", GlobalFont.font, new Vector3(-116, 146, -0.5f), 0, UIWidget.Pivot.Left, 20, uint.MaxValue, UILabel.Effect.None, uint.MaxValue).GetComponent<UILabel>();
        giftWorth.text = "[ffff00]400000金币\n[ff00f0](认证用户额外送50000金币)";

        UILabel giftOtherWorth = NGUIComponentFactory.createLabel(m_viewTwo, "giftOtherWorth", GlobalFont.font, new Vector3(-116, 116, -0.5f), 0, UIWidget.Pivot.Left, 20, uint.MaxValue, UILabel.Effect.None, uint.MaxValue,true).GetComponent<UILabel>();
        giftOtherWorth.text = "[ff00f0](认证用户\n额外送50000金币)";

        //K币余额
        m_kCoinLabel = NGUIComponentFactory.createLabel(m_viewTwo, "GameKCoin", GlobalFont.font, new Vector3(30, 73, -0.5f), 0, UIWidget.Pivot.Left, 20, uint.MaxValue, UILabel.Effect.None, uint.MaxValue).GetComponent<UILabel>();
        // Shows the balance that arrived before the build; later changes come in through
        // PlayerScoreChanged.
        m_kCoinLabel.text = "[ffff00]当前拥有K币：" + m_kCoinNums.ToString();

        //游戏帐户
        UILabel gameAccount = NGUIComponentFactory.createLabel(m_viewTwo, "gameAccount", GlobalFont.font, new Vector3(-152, -146, -0.5f), 0, UIWidget.Pivot.Left, 20, uint.MaxValue, UILabel.Effect.None, uint.MaxValue).GetComponent<UILabel>();
        PlayerInfo localPlayer = GameStatics.instance.getLocalPlayer();
        // The nickname stays blank if the local player or its user data is missing at build time,
        // and nothing fills it in later.
        if (localPlayer != null && localPlayer.userData != null)
        {
            gameAccount.text = localPlayer.userData.szNickName;
        }
        

        //支付宝账户
        m_alipayAccount = NGUIComponentFactory.createLabel(m_viewTwo, "alipayAccount", GlobalFont.font, new Vector3(-168, -171, -0.5f), 0, UIWidget.Pivot.Left, 20, uint.MaxValue, UILabel.Effect.None, uint.MaxValue).GetComponent<UILabel>();
        // Filled in by btnStateChange with the payment account id or an unbound marker.
        m_alipayAccount.text = string.Empty;

        //获取价值
        UILabel gainWorth = NGUIComponentFactory.createLabel(m_viewTwo, "gainWorth", GlobalFont.font, new Vector3(-184, -196, -0.5f), 0, UIWidget.Pivot.Left, 20, uint.MaxValue, UILabel.Effect.None, uint.MaxValue).GetComponent<UILabel>();
        gainWorth.text = "49K币";

        //兑换价值
        UILabel spielLadenMoney = NGUIComponentFactory.createLabel(m_viewTwo, "SpielLadenMoney", GlobalFont.font, new Vector3(42, -196, -0.5f), 0, UIWidget.Pivot.Left, 20, uint.MaxValue, UILabel.Effect.None, uint.MaxValue).GetComponent<UILabel>();
        spielLadenMoney.text = "5元";
    }

    /// <summary>
    /// tipMark 1 and 2 show a success tip and 0 shows the insufficient-balance tip; any other value
    /// still creates and animates an empty panel.
    /// </summary>
    public void completeTradeTip(int tipMark)
    {
        if (null != m_completeTrade)
        {
            // The old tip is destroyed first, so only one tip exists at a time.
            Destroy(m_completeTrade);
        }
        // A z of -1 puts the tip in front of the views.
        m_completeTrade = NGUIComponentFactory.createPanel(gameObject, "completeTradeTipPlane", new Vector3(0, 0, -1), false);

        if (tipMark == 1 || tipMark == 2)
        {
            // A successful purchase also greys the buy button.
            SetImageButtonInvalid(m_buyGiftBagBtn.GetComponent<UIImageButton>(), "buyGiftBagBtn3");

            NGUIComponentFactory.createSprite<UISprite>(m_completeTrade, "completeTradeTip", m_quickLvUpAtals, "completeTradeTip", Vector3.zero, UIWidget.Pivot.Center, true);

            GameObject closeBtn = NGUIComponentFactory.createButton(m_completeTrade, "coloseBtn", m_quickLvUpAtals, "coloseBtn", new Vector3(27, 27, 1), new Vector3(155, 53, -0.5f), true);
            ButtonBaseBehaviour_mono closeHander = closeBtn.AddComponent<ButtonBaseBehaviour_mono>();
            
            closeHander.clickHander = (GameObject target) => 
            {
                // Closing destroys only the tip panel; Unity's null comparison then treats
                // m_completeTrade as null, so later checks skip it.
                Destroy(m_completeTrade);
            };

            UILabel gainWorth = NGUIComponentFactory.createLabel(m_completeTrade, "gainWorth", GlobalFont.font, new Vector3(31, 7, -0.5f), 0, UIWidget.Pivot.Center, 24, uint.MaxValue, UILabel.Effect.None, uint.MaxValue).GetComponent<UILabel>();
            PlayerInfo playerInfo = GameStatics.instance.getLocalPlayer();
            // 1 shows the base 400000 gain; 2 shows the base plus the 50000 bonus that the
            // view-two label promises to verified users.
            if (tipMark == 1)
            {
                gainWorth.text = "[ffff00]400000";
            }
            else
            {
                gainWorth.text = "[ffff00]40万+5万";
            }
        }

        else if (tipMark == 0)
        {
            NGUIComponentFactory.createSprite<UISprite>(m_completeTrade, "failedTrade", m_quickLvUpAtals, "failedTrade", Vector3.zero, UIWidget.Pivot.Center, true);

            GameObject closeBtn = NGUIComponentFactory.createButton(m_completeTrade, "coloseBtn", m_quickLvUpAtals, "coloseBtn", new Vector3(27, 27, 1), new Vector3(107, 75, -0.5f), true);
            ButtonBaseBehaviour_mono closeHander = closeBtn.AddComponent<ButtonBaseBehaviour_mono>();

            closeHander.clickHander = (GameObject target) =>
            {
                Destroy(m_completeTrade);
            };

            UILabel gainWorth = NGUIComponentFactory.createLabel(m_completeTrade, "gainWorth", GlobalFont.font, new Vector3(0, 5, -0.5f), 0, UIWidget.Pivot.Center, 24, uint.MaxValue, UILabel.Effect.None, uint.MaxValue).GetComponent<UILabel>();
            gainWorth.text = "[ffff00]您当前拥有K币不足!";
        }

        // The tip slides up from 200 units below centre over 1 second while fading in over 0.2
        // seconds, so it is fully opaque long before it settles.
        TweenPosition twP = m_completeTrade.AddComponent<TweenPosition>();
        twP.from = new Vector3(0, -200, -1);
        twP.to = new Vector3(0, 0, -1);
        twP.duration = 1;
        twP.Play(true);

        TweenAlpha twA = m_completeTrade.AddComponent<TweenAlpha>();
        twA.from = 0;
        twA.to = 1;
        twA.duration = 0.2f;
        twA.Play(true);
    }

    /// <summary>
    /// Greys a button by pointing its normal, hover and shown sprite at the pressed sprite and
    /// switching off its BoxCollider, which stops clicks. A null invalidSpriteName reuses the
    /// current pressed sprite. A null button is logged and skipped.
    /// </summary>
    private void SetImageButtonInvalid(UIImageButton btn, string invalidSpriteName = null)
    {
        if (null == btn)
        {
            Debug.LogError("Error ： SetImageButtonInvalid error ! error 255 --TL ");
            return;
        }
        if (invalidSpriteName != null)
        {
            btn.pressedSprite = invalidSpriteName;
        }       
        btn.normalSprite = btn.pressedSprite;
        btn.hoverSprite = btn.pressedSprite;
        btn.target.spriteName = btn.pressedSprite;
        btn.GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// Undoes SetImageButtonInvalid: it sets the three sprites in the same order as at creation,
    /// shows the normal one and turns the collider back on.
    /// </summary>
    private void SetImageButtonValid(UIImageButton btn, string normalSprite, string hoverSprite, string pressedSprite)
    {
        if (null == btn)
        {
            Debug.LogError("Error : SetImageButtonValid error. Error 256 --TL");
            return;
        }
        btn.normalSprite = normalSprite;
        btn.hoverSprite = hoverSprite;
        btn.pressedSprite = pressedSprite;
        btn.target.spriteName = normalSprite;
        btn.GetComponent<BoxCollider>().enabled = true;
    }

    public void btnStateChange()
    {
        // Returns early until both views exist, because the buttons and labels it touches are
        // built with them.
        if (null == m_viewOne || null == m_viewTwo)
        {
            return;
        }
        // This step can only disable; nothing here restores the buy button when the test passes.
        // Example: level 3 with 30 K coins fails 30 >= 49 and the button greys; level 3 with 49
        // leaves it as it was.
        if (m_playerLv >= 5 || m_kCoinNums < 49)
        {
            SetImageButtonInvalid(m_buyGiftBagBtn.GetComponent<UIImageButton>(), "buyGiftBagBtn3");
        }

        PlayerInfo localPlayer = GameStatics.instance.getLocalPlayer();
        
        if (localPlayer != null)
        {
            if (localPlayer.aliPayInfo.bSigned)
            {
                m_alipayAccount.text = "[ffff00]" + localPlayer.aliPayInfo.alipayUserID;
            }
            else
            {
                m_alipayAccount.text = "[ff00ff]未绑定";
            }

            // The signed state decides which payment buttons work: when bound, unbind and redeem
            // are enabled and bind is disabled; when unbound, it is the reverse. Without a local
            // player nothing changes.
            m_isBinding = localPlayer.aliPayInfo.bSigned;
            if (m_isBinding)
            {
                SetImageButtonInvalid(m_bindingBtn.GetComponent<UIImageButton>(), "bindingBtn3");
                SetImageButtonValid(m_unBindingBtn.GetComponent<UIImageButton>(), "unBindingBtn2", "unBindingBtn1", "unBindingBtn3");
                SetImageButtonValid(m_SpielLadenBtn.GetComponent<UIImageButton>(), "SpielLadenBtn2", "SpielLadenBtn1", "SpielLadenBtn3");
            }
            else
            {
                SetImageButtonValid(m_bindingBtn.GetComponent<UIImageButton>(), "bindingBtn2", "bindingBtn1", "bindingBtn3");
                SetImageButtonInvalid(m_unBindingBtn.GetComponent<UIImageButton>(), "unBindingBtn3");
                SetImageButtonInvalid(m_SpielLadenBtn.GetComponent<UIImageButton>(), "SpielLadenBtn3");
            }
        }
    }

    /// <summary>
    /// Hides view two, then makes every sprite in view one opaque and every collider active,
    /// undoing any fade or disabling left over from an earlier show.
    /// </summary>
    private void showViewOne()
    {
        if (!m_viewOne.activeInHierarchy)
        {
            m_viewOne.SetActive(true);
        }

        if (m_viewTwo.activeInHierarchy)
        {
            m_viewTwo.SetActive(false);
        }

        UISprite[] sprites = m_viewOne.GetComponentsInChildren<UISprite>();
        foreach (UISprite s in sprites)
        {
            if (s.alpha != 1)
            {
                s.alpha = 1;
            }
        }

       Collider[] colliders = m_viewOne.GetComponentsInChildren<Collider>();
       foreach (Collider c in colliders)
       {
           if (!c.enabled)
           {
               c.enabled = true;
           }
       }
    }

    private void showViewTwo()
    {
        if (m_viewOne.activeInHierarchy)
        {
            m_viewOne.SetActive(false);
        }
        if (!m_viewTwo.activeInHierarchy)
        {
            m_viewTwo.SetActive(true);
        }

        UISprite[] sprites = m_viewTwo.GetComponentsInChildren<UISprite>();
        foreach (UISprite s in sprites)
        {
            if (s.alpha != 1)
            {
                s.alpha = 1;
            }
        }
        // Labels are reset as well, because view two carries text.
        UILabel[] labels = m_viewTwo.GetComponentsInChildren<UILabel>();
        foreach (UILabel l in labels)
        {
            if (l.alpha != 1)
            {
                l.alpha = 1;
            }
        }
        // This re-enables every collider, including those SetImageButtonInvalid switched off, so
        // btnStateChange must run afterwards to disable the buttons that should stay unusable.
        Collider[] colliders = m_viewTwo.GetComponentsInChildren<Collider>();
        foreach (Collider c in colliders)
        {
            if (!c.enabled)
            {
                c.enabled = true;
            }
        }
        btnStateChange();
    }

    private void onDisposeHandselGame()
    {
        if (null != GameKernalObjects.s_guiImplMgr.m_quickLevelUpWindow && !GameKernalObjects.s_guiImplMgr.m_quickLevelUpWindow.isHide())
        {
            GameKernalObjects.s_guiImplMgr.m_quickLevelUpWindow.hide();
            Debug.Log("Log : QuickLvUp : DisposeHandselGame : Log 101 --TL");
        }
    }

    protected override void onWindowShowBefore(ObjectFading fading)
    {
        base.onWindowShowBefore(fading);
        // Sent on every show, before the view is chosen.
        IPCPackageWritter ipcPackage = new IPCPackageWritter(99, 1);
        GameKernalObjects.remoteConnection.sendRemotePackage(ipcPackage);
        if (m_viewMark == 1)
        {
            showViewOne();
        }
        else if(m_viewMark == 2)
        {
            showViewTwo();
        }
    }

    protected override void onShow()
    {
        base.onShow();
    }

    protected override void onWindowShowAfter(ObjectFading fading)
    {
        base.onWindowShowAfter(fading);
        // Refreshing after the show reads the current payment state and balance; for view two it
        // repeats the refresh already done in showViewTwo.
        btnStateChange();
    }

    protected override void onWindowHideBefore(ObjectFading fading)
    {
        base.onWindowHideBefore(fading);
        // Removes a leftover tip so the next opening does not show it.
        if (null != m_completeTrade)
        {
            Destroy(m_completeTrade);
        }
    }
}
