//************************************
//Filename：	    LotteryTicketBehaviour_mono.cs
//Function：        彩票系统主控制类（控制刮刮乐主界面的各种交互功能）
//***********************************

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Singleton MonoBehaviour that builds the scratch-ticket window under its own GameObject and runs
/// it every frame. Awake builds the widget tree, registers for game-info events and sets the start
/// state. Update then polls, in order, the switch state machine, the repeat-request loop for 10 and
/// 100 runs, the handsel overlay and the manual-scratch countdown. Button handlers set
/// m_scrapeLotteryMode, lock the other buttons and send requests through LotteryTickeData.
/// restoreLottetyState puts everything back to SCRAPE_ENABLE.
/// </summary>
public class LotteryTicketBehaviour_mono : MonoBehaviour, IGameInfoSubscriber{
    #region 限制条件
    /// <summary>
    /// Players whose level from getLevelByExp is below this cannot buy or take free tickets, and
    /// they get the new-player guide; level 2 fails and level 3 passes.
    /// </summary>
    private const int wRankLimit = 3;            //玩家等级限制
    /// <summary>
    /// getCoinLimit compares the player's gold with this before any paid ticket starts: 299999 gold
    /// shows the no-coin tip and returns false, while 300000 passes.
    /// </summary>
    private const int m_GoldLimit = 300000;       //玩家金币限制
    /// <summary>
    /// repeatAsk compares the gold with this before each further ticket of a 10 or 100 run; below
    /// it the run stops and m_enoughMoney turns false.
    /// </summary>
    private const int m_MixGoldLimit = 300000;       //玩家最低金币限制
    /// <summary>
    /// True while the window sits at its normal local position. disposeHandselCondition flips it,
    /// so the move off screen and back happens once per change of LoadHandselGame.s_IsEnable rather
    /// than every frame.
    /// </summary>
    private bool m_disappearTicketWindow = true;
    /// <summary>
    /// Start and end points of m_lotteryNextTopPos. The panel starts at the left point, and
    /// onFinishedNextLotteryPlane swaps from and to after each run, so one tween serves both
    /// directions.
    /// </summary>
    private Vector3 m_posMainPlaneLeft = new Vector3(415f,-231f,2f);  //主界面布局左侧
    private Vector3 m_posMainPlaneRight = new Vector3(607f,-231f,2f);//主界面布局右侧
    /// <summary>
    /// Lowered and raised positions of the config panel. Its tween starts at the lowered one, and
    /// onFinishedLotteryConfigPos swaps the two after each slide.
    /// </summary>
    private Vector3 m_ConfigPosDown = new Vector3(0f,127f,0f);       //配置界面布局下方
    private Vector3 m_ConfigPosTop = new Vector3(0f, 424f, 0f);      //配置界面布局上方
    #endregion

    #region 控制变量
    /// <summary>
    /// Cached level, refreshed by getRankLimit and createLotteryTicketGuide; it keeps its last
    /// value when no local player is found.
    /// </summary>
    private int m_wRank = 3;                      //玩家当前等级
    /// <summary>
    /// Cached gold, read again from the local player's userData by getCoinLimit and repeatAsk
    /// before every comparison.
    /// </summary>
    private int m_GoldCoin = 300000;               //玩家当前金币数量
    /// <summary>
    /// Set false after the slide that hides the main plane and true after the slide back.
    /// toggleLotteryFunction only slides the panel away on closing when this is true.
    /// </summary>
    private bool m_mainSurfaceOpen = true;           //抽奖右侧页面的开关（也是StateMachine守护符）
    /// <summary>
    /// Lets the will-close tip show once per WAITCLOSE. It is set back to true when the state
    /// reaches MAINTAIN or POINTLESS.
    /// </summary>
    private bool m_isShowWillCloseTip = true;        //是否显示抽奖系统即将关闭
    /// <summary>
    /// True while no countdown is scheduled. scrapeOneCostTime clears it when it schedules
    /// createSurplusTimeTips, so InvokeRepeating is called once per idle stretch and not every
    /// frame.
    /// </summary>
    private bool m_toggleInvoking = true;            //单次倒计时开关
    /// <summary>
    /// Seconds still to show in the manual-scratch countdown. It counts from 4 down to 0 and goes
    /// back to 4 when the countdown stops or is cancelled.
    /// </summary>
    private int m_surplusSecond = 4;                 //倒计时时间
    /// <summary>
    /// Either config arrow clears this on click, and the config tween's finish handler sets it
    /// again, so clicks during the 0.5 second slide are ignored.
    /// </summary>
    private bool m_btnConfigIsCanUse = true;          //按钮按下状态开关
    /// <summary>
    /// Only the first drag on the scratch area starts a ticket; restoreLottetyState sets this back
    /// to true.
    /// </summary>
    private bool m_isMouseFirstOperate = true;          //第一次刮动控件
    #endregion

    #region NGUI 物件
    #region 公共
    private GameObject m_topLotteryTicketPlane = null;        //彩票系统顶层控件
    private UIAtlas m_lotteryTicketAtlas = null;
    private UIAtlas m_scrapeLotteryAtlas = null;

    private GameObject m_vScrollMainPlane = null;               // 滚动条父controll
    private TweenAlpha m_vScrollMainPlaneAlpha = null;          //删格父controll 渐变动画控件

    private UIPanel m_vScrollPlaneMono = null;                  //滚动界面栅格控件
    private UIScrollBar m_vScroll = null;                       //滚动样式控件

    private GameObject m_declarePlane = null;                   //说明面板控件

    #endregion

    #region 主界面
    private GameObject m_scrapeOneButton = null;              //单次刮按钮
    private GameObject m_scrapeTenButton = null;              //10次刮按钮
    private GameObject m_scrapeHundredButton = null;
    private GameObject m_scrapeFree = null;                   //免费刮时次数
    private GameObject m_emptyBtn = null;                     //清除按钮
    private UILabel m_surplusSecondTip = null;                //左手刮控制权剩余时间
    private UILabel m_surplusOfTenLabel = null;               //恢复为原始状态的数目(10次)
    private UILabel m_surplusOfHundredLabel = null;
    private UILabel m_freeScrapeNum = null;                  //免费刮次数
    /// <summary>
    /// Free tickets left. createScrollDetail, addSurplusTimes and the freeScrapeNums setter raise
    /// it, changeLotteryNums lowers it in free mode, and btnFreeButtonClick refuses to start at
    /// zero or below.
    /// </summary>
    private int m_freeNums = 0;                              //记录免费刮时次数

    private GameObject m_LotteryNextTopPlane = null;            //彩票系统右侧控件（玩法规则控件）
    private TweenPosition m_lotteryNextTopPos = null;           //彩票系统右侧控件位移动画控件（玩法规则控件位移动画控件）

    private GameObject m_LotteryTicketMainPlane = null;       //彩票系统主界面主父物件
    private GameObject m_tipPlane = null;                     //Tip界面
    private GameObject m_LotteryMark = null;

    #endregion

    #region 配置界面
    private GameObject m_lotterTicketConfigPlane = null;       //配置界面父物体
    private TweenPosition m_lotterTicketConfigPlanePos = null; //配置界面布局控件

    private GameObject m_btnLotteryConfigUP = null;           //滚动条按钮（上行）
    private GameObject m_btnLotteryConfigDOWN = null;           //滚动条按钮（下行）
    #endregion
    #endregion

    #region 业务逻辑数据
    /// <summary>
    /// Switch state; only POINTLESS lets a ticket start, and getLotteryToggle plus
    /// toggleLotteryFunction move it between MAINTAIN, OPEN, POINTLESS, WAITCLOSE and COLSE.
    /// </summary>
    private ToggleState m_lotteryToggle;                     //系统开关状态（公告开关）
    /// <summary>
    /// Current ticket mode. SCRAPE_ENABLE means idle, and it is the only mode in which the buttons
    /// and the first drag start a ticket.
    /// </summary>
    private ScrapeLotteryMode m_scrapeLotteryMode;            //刮刮乐当前模式
    private TipType m_tip;                                    //Tip状态
    /// <summary>
    /// Only read and written through IsScrapeing; nothing in this class changes it.
    /// </summary>
    private bool m_isScrapeing = false;                      //是否正在刮奖

    /// <summary>
    /// Snapshot of LotteryTickeData.instance.rewardData taken by clickClear to decide whether the
    /// window may be cleared.
    /// </summary>
    private RewardData m_rewardData;
    /// <summary>
    /// Raised when a ticket starts. In 10 and 100 mode, repeatAsk clears it on the next Update and
    /// sends the next request; the public isCanAskMessage setter lets it be raised again for the
    /// following ticket.
    /// </summary>
    private bool m_isCanAskMessage = false;                  //用于连续刮奖时请求数据
    #endregion

    #region 寄呢组件
    /// <summary>
    /// True while the handsel game or the forest party is shown. Meanwhile repeatAsk holds back the
    /// out-of-gold result and the countdown is cancelled; disposeHandselCondition shows the held
    /// result once both overlays close.
    /// </summary>
    private bool m_isEntryHandsel = false;                  // 符合 不显示彩票系统条件 ，如抽大奖
    /// <summary>
    /// Result of the last gold check in repeatAsk; disposeHandselCondition uses it to end a 10 or
    /// 100 run after an overlay closes.
    /// </summary>
    private bool m_enoughMoney = false;                     // 保证刮大数目 余额 （避免欠款）
    /// <summary>
    /// Tickets left in a 10 or 100 run. The buttons set it to 10 or 100, and changeLotteryNums
    /// lowers it.
    /// </summary>
    private int m_surplusTimes = 0;                         // 自动刮时保存剩余刮奖次数
    #endregion

    #region 三个组成部分
    /// <summary>
    /// Scratch executor added to the white mask by addManualOperation. repeatAsk,
    /// restoreLottetyState, the handsel handling and the countdown all call into it.
    /// </summary>
    private LT_ManualOperation_mono m_manualOperation;                    //智能刮奖单例
    private LotteryTicketHistory_mono m_ltHistoryWnd = null;              //彩票下注记录单例
    private LotteryTicketGuide m_lotteryGuide = null;                     //新手引导单例    
    private LotteryTicketResult_mono m_ltResultInstance = null;           //结果界面单例
    private LotteryTicketTip_mono m_ltTipInstance = null;                 //tips界面单例（所有是否允许操作校验）
    #endregion

    /// <summary>
    /// Each Awake overwrites this, so the copy that ran Awake last is the one the static instance
    /// property returns.
    /// </summary>
    private static LotteryTicketBehaviour_mono m_instance = null;

    /// <summary>
    /// Static flags read by IsRunning: the help panel is open, the bonus panel from
    /// lotteryAgainLink is open, and the mouse is held on the scratch area.
    /// </summary>
    private static bool m_isDeclareSurface = false;
    private static bool m_isReLink = false;
    private static bool m_isMouseDown = false;
    private static guiMouseDown s_mouseDownHandler;
    private static guiMouseUp s_mouseUpHandler;
    private static guiMouseClick s_mouseClickHandler;
    private static guiMouseClick s_mouseClickHandlerSecond;

    

    #region 检测系统动作
    /// <summary>
    /// Every experience change of the local player's chair rechecks whether the new-player guide
    /// must be created; other change codes and other chairs are ignored.
    /// </summary>
    public void gameInfoChanged(int chairID, GameInfoChangeTypeCode typCode, object param)
    {
        switch (typCode)
        {
            case GameInfoChangeTypeCode.GameExpChanged:
                if (chairID == GameStatics.instance.mechairID)
                {
                    createLotteryTicketGuide();
                }
                break;
            default:
                break;
        }
    }
    #endregion

    void Awake()
    {
        // Each Awake replaces the static reference, so a later copy would take over instance.
        m_instance = this;

        // The widget tree must exist before init runs and before any game-info event arrives,
        // because the event handler and every Update step use the panels built here.
        this.windowResLoadComplete();

        // Registered only after the widgets exist, because gameInfoChanged can build the guide
        // panel under m_LotteryNextTopPlane.
        GameStatics.instance.addGameInfoSubscriber(this);

        ///给业务逻辑数据赋初值
        this.init();
    }

    void Update()
    {
        // A verified-account player gets no lottery window: the component's GameObject is
        // destroyed, and the rest of this frame's work is skipped.
        PlayerInfo player = GameStatics.instance.getLocalPlayer();
        if (player != null)
        {
            if (player.isVerifyAccount)
            {
                Destroy(this.gameObject);
                return;
            }
        }
        ///抽奖系统开关状态判断
        toggleLotteryFunction();

        ///请求数据循环
        repeatAsk();

        ///是否穿透抽奖系统的显示（如果穿透 则不显示）
        disposeHandselCondition();

        ///显示智能刮奖单次完成耗时
        scrapeOneCostTime();
    }

    /// <summary>
    /// 请求数据循环
    /// </summary>
    private void repeatAsk()
    {
        // Acts only for 10 and 100 runs. Single, manual and free tickets also raise
        // m_isCanAskMessage, but they send their request straight from the button, so this loop
        // leaves them alone.
        if (m_isCanAskMessage)//十次和百次的长时间不停顿处理
        {
            if (m_scrapeLotteryMode == ScrapeLotteryMode.SCRAPE_AUTOTENS || m_scrapeLotteryMode == ScrapeLotteryMode.SCRAPE_AUTOHUNDRED)
            {
                // Each pass resets the executor and clears the flag, so one request goes out each
                // time the flag is raised. The gold is read again for each ticket, so the run
                // stops as soon as it drops below m_MixGoldLimit.
                m_manualOperation.ReSet();
                m_isCanAskMessage = false;
                m_GoldCoin = GameStatics.instance.getLocalPlayer().userData.lGoldCoin;
                if (m_GoldCoin >= m_MixGoldLimit)
                {
                    // With enough gold the run goes on. The exception is when the tip panel's
                    // ExtraOperate is 2 and neither overlay is shown: then the run is closed and
                    // its result shown instead of a new request.
                    m_enoughMoney = true;

                    /// 增加多刮奖功能
                    if (LotteryTicketTip_mono.instance.ExtraOperate == 2
                        && !LoadHandselGame.s_IsEnable
                        && !ForestPartyManager.instance.IsShow)
                    {
                        // 锁定自动刮奖剩余时间，显示自动刮奖结果界面
                        m_manualOperation.ChangeTransparent();
                        m_ltTipInstance.appearResult();
                    }
                    else
                    {
                        // The next ticket of the run is requested with the same code the
                        // single-ticket button uses.
                        LotteryTickeData.instance.askMessageFromServers(1074);
                    }
                }
                else
                {
                    // Lack of gold ends the run. The result shows at once only when no overlay is
                    // up; otherwise disposeHandselCondition shows it when the overlay closes.
                    m_enoughMoney = false;
                    if (!m_isEntryHandsel)
                    {
                        m_manualOperation.ChangeTransparent();
                        m_ltTipInstance.appearResult();
                    }
                }
            }
        }
    }

    /// <summary>
    /// 是否穿透抽奖系统的条件(抽大奖) 并作处理
    /// </summary>
    private void disposeHandselCondition()
    {
        // 整个彩票系统的处理
        if (LoadHandselGame.s_IsEnable && m_disappearTicketWindow)
        {
            // Moving the window 1000 units to the right hides it without deactivating the
            // GameObject, so Update keeps running while the handsel game is shown.
            m_disappearTicketWindow = false;
            gameObject.transform.localPosition = new Vector3(1000f, 0f, 0f);
        }
        else if (!LoadHandselGame.s_IsEnable && !m_disappearTicketWindow)
        {
            m_disappearTicketWindow = true;
            gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
        }

        // Either overlay marks the window as entered. The flag only goes back to false in the
        // block below or in restoreLottetyState.
        if (LoadHandselGame.s_IsEnable || ForestPartyManager.instance.IsShow)
        {
            if (!m_isEntryHandsel)
            {
                m_isEntryHandsel = true;
            }
        }

        // 关闭抽大奖后
        if (!LoadHandselGame.s_IsEnable && !ForestPartyManager.instance.IsShow && m_isEntryHandsel)
        {
            // Once both overlays are closed, the held result is shown. Single and free tickets
            // show it always; a 10 or 100 run shows it only if it has no tickets left or ran out
            // of gold. The manual mode and other cases do nothing here.
            m_isEntryHandsel = false;
            switch (m_scrapeLotteryMode)
            {
                case ScrapeLotteryMode.SCRAPE_AUTOONE:
                case ScrapeLotteryMode.SCRAPE_FREE:
                    m_ltTipInstance.appearResult();
                    break;
                case ScrapeLotteryMode.SCRAPE_AUTOTENS:
                case ScrapeLotteryMode.SCRAPE_AUTOHUNDRED:
                    if (m_surplusTimes <= 0 || !m_enoughMoney)
                    {
                        m_manualOperation.ChangeTransparent();
                        m_ltResultInstance.lightAnimalHead();
                        m_ltTipInstance.appearResult();
                    }
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// 彩票系统所有子父物件的初始化
    /// </summary>
    protected void windowResLoadComplete()
    {
        // Top panel that parents the sliding, history, big-prize and help panels. Both atlases are
        // loaded before any sprite is built, because every create method below draws from them.
        m_topLotteryTicketPlane = NGUIComponentFactory.createPanel(gameObject, "LotteryTicket(panel)", new Vector3(0f, 0f, 20f), false);

        m_lotteryTicketAtlas = SpriteAtlasManager.instance.getAtlas(213);

        m_scrapeLotteryAtlas = SpriteAtlasManager.instance.getAtlas(215);

        this.createLotteryTicketMainSurface();

        // History and big-prize panels are children of the top panel and not of the sliding panel,
        // so they stay in place when the main panel slides.
        this.createLotteryHistoryWindow();

        this.createLotteryTicketBigPrize();
    }

    /// <summary>
    /// 彩票系统主界面（主父控件）
    /// </summary>
    private void createLotteryTicketMainSurface()
    {
        // The sliding panel carries the tip panel, the side button and the main plane, and through
        // the main plane the config panel. Its tween is created disabled, so nothing moves until
        // apperNextTopPlane or resetNextTopPlane plays it.
        m_LotteryNextTopPlane = NGUIComponentFactory.createPanel(m_topLotteryTicketPlane, "LotteryNextTop(panel)", m_posMainPlaneLeft, false);
        m_lotteryNextTopPos = m_LotteryNextTopPlane.AddComponent<TweenPosition>();
        m_lotteryNextTopPos.from = m_posMainPlaneLeft;
        m_lotteryNextTopPos.to = m_posMainPlaneRight;
        m_lotteryNextTopPos.duration = 0.5f;
        m_lotteryNextTopPos.onFinished = onFinishedNextLotteryPlane;
        m_lotteryNextTopPos.enabled = false;

        // The tip panel is a sibling of the main plane, so it stays visible when
        // onFinishedNextLotteryPlane hides the main plane.
        m_ltTipInstance = NGUIComponentFactory.createPanel(m_LotteryNextTopPlane, "tipPlane(plane)", new Vector3(0, 0, 0), false).AddComponent<LotteryTicketTip_mono>();

        m_LotteryTicketMainPlane = NGUIComponentFactory.createPanel(m_LotteryNextTopPlane, "LotteryMainPlane(plane)", Vector3.zero, false);
        m_ltResultInstance = m_LotteryTicketMainPlane.AddComponent<LotteryTicketResult_mono>();

        createLotteryTicketMainPlaneBackSprite();

        createLotteryTicketMainPlaneButton();

        // createBtnTip must run after the buttons exist, because its labels are parented to the 10
        // and 100 buttons.
        createBtnTip();

        createLotteryConfigSurface();
    }

    /// <summary>
    /// 彩票系统主界面（画面底层控件）
    /// </summary>
    private void createLotteryTicketMainPlaneBackSprite()
    {
        // The collider gives the card background a hit area of its own.
        GameObject downPic = NGUIComponentFactory.createSprite<UISprite>(m_LotteryTicketMainPlane, "down", m_lotteryTicketAtlas, "down", new Vector3(0f, 0f, 0f), UIWidget.Pivot.Center, true);
        downPic.AddComponent<BoxCollider>();

        // Label for the manual-scratch countdown, "4s" down to "0s". createSurplusTimeTips writes
        // it, and scrapeOneCostTime and the executor's finish callback empty it.
        m_surplusSecondTip = NGUIComponentFactory.createLabel(m_LotteryTicketMainPlane, "surplusSecond(tip)", GlobalFont.font, new Vector3(-62f, 50f, -3f), 0, UIWidget.Pivot.Center, 15, 0xFF00FF00u, UILabel.Effect.None, 0xFF484848u, false).GetComponent<UILabel>();
        m_surplusSecondTip.text = string.Empty;
    }

    /// <summary>
    /// 主界面功能按钮的创建
    /// </summary>
    private void createLotteryTicketMainPlaneButton()
    {
        #region 第一排按钮
        // The side button sits on the sliding panel and not on the main plane, so it stays
        // clickable after the main plane is hidden and can slide it back.
        GameObject btnLottery = NGUIComponentFactory.createImageButton(m_LotteryNextTopPlane, "ibtnRightSideBtn", m_lotteryTicketAtlas, "btnright2", "btnright1", "btnright3", new Vector3(43f, 72f, 1f), new Vector3(-106.9f, 35.4f, 1f), null, null, true);
        btnLottery.AddComponent<ButtonBaseBehaviour_mono>().clickHander = (GameObject target) =>
        {
            this.btnRightSideClick();
        };
        #endregion

        #region 单次、多次刮奖
        createEmptyButton();

        createscrapeOneControl();

        // The single, 10 and 100 buttons each take their 2, 1 and 3 sprites. shieldBtn swaps in
        // the 4 sprite for the running button and the 3 sprite for the others, and activateBtn
        // restores this set.
        m_scrapeOneButton = NGUIComponentFactory.createImageButton(m_LotteryTicketMainPlane, "oneScrapeBtn", m_lotteryTicketAtlas, "btnone2", "btnone1", "btnone3", new Vector3(91f, 24f, 1f), new Vector3(-41f, -33f, -3f), null, null, true);
        m_scrapeOneButton.AddComponent<ButtonBaseBehaviour_mono>().clickHander = (GameObject target) =>
        {
            this.btnOneButtonClick();
        };
        m_scrapeTenButton = NGUIComponentFactory.createImageButton(m_LotteryTicketMainPlane, "tenScrapeBtn", m_lotteryTicketAtlas, "btnten2", "btnten1", "btnten3", new Vector3(79f, 24f, 1f), new Vector3(45f, -33f, -3f), null, null, true);
        m_scrapeTenButton.AddComponent<ButtonBaseBehaviour_mono>().clickHander = (GameObject target) =>
        {
            btnTenButtonClick();
        };
        m_scrapeHundredButton = NGUIComponentFactory.createImageButton(m_LotteryTicketMainPlane, "hundredScrapeBtn", m_lotteryTicketAtlas, "btnHundred2", "btnHundred1", "btnHundred3", new Vector3(79f, 24f, 1f), new Vector3(45f, -59f, -3f), null, null, true);
        m_scrapeHundredButton.AddComponent<ButtonBaseBehaviour_mono>().clickHander = (GameObject target) =>
        {
            btnHundredButtonClick();
        };
        GameObject btnBg = NGUIComponentFactory.createSprite<UISprite>(m_LotteryTicketMainPlane, "freebtnBg", m_lotteryTicketAtlas, "freebtnBg", new Vector3(-108f, -37f, -2.5f), UIWidget.Pivot.Center, true);
        m_freeScrapeNum = NGUIComponentFactory.createLabel(m_LotteryTicketMainPlane, "freeScrapeNum", GlobalFont.font, new Vector3(-108f, -55f, -3f), 0, UIWidget.Pivot.Center, 16, 0xFFFF00FFu, UILabel.Effect.None, uint.MaxValue, false).GetComponent<UILabel>();
        // A single space until createScrollDetail, addSurplusTimes or the setter writes a count.
        m_freeScrapeNum.text = " ";
        // The free button is a plain button, so shieldBtn and activateBtn lock it by switching its
        // BoxCollider off and on instead of changing sprites.
        m_scrapeFree = NGUIComponentFactory.createButton(m_LotteryTicketMainPlane, "freeScrapeBtn", m_lotteryTicketAtlas, "btnFree1", new Vector3(23f, 35f, 1f), new Vector3(-108f, -32f, -3f), true);
        m_scrapeFree.AddComponent<ButtonBaseBehaviour_mono>().clickHander = (GameObject target) =>
        {
            btnFreeButtonClick();
        };
        #endregion
    }

    /// <summary>
    /// 清除前一个操作（刮奖区、结果区、提示区等操作）
    /// </summary>
    private void createEmptyButton()
    {
        // Bare GameObject with only a trigger collider. Its local scale of 185 by 95 stretches the
        // default unit box into a click area over the scratch zone.
        m_emptyBtn = new GameObject("emptyBtn");
        m_emptyBtn.layer = 31;
        m_emptyBtn.transform.parent = m_LotteryTicketMainPlane.transform;
        m_emptyBtn.transform.localPosition = new Vector3(0f, 25f, -5f);
        m_emptyBtn.transform.localScale = new Vector3(185, 95, 1);
        m_emptyBtn.AddComponent<BoxCollider>().isTrigger = true;
        m_emptyBtn.AddComponent<ButtonBaseBehaviour_mono>().clickHander = (GameObject target) =>
        {
            clickClear();
        };
        // Starts inactive, so clicks go to the scratch area until setEmptyBtnActive(true) is
        // called.
        setEmptyBtnActive(false);
    }
    /// <summary>
    /// 设置清除按钮的激活状态 由LotteryTicketResult_mono保留状态调用
    /// </summary>
    public void setEmptyBtnActive(bool isActive)
    {
        m_emptyBtn.SetActive(isActive);
    }

    /// <summary>
    /// 刮奖区的体现(包含彩票白屏 遮罩、触发区等)
    /// </summary>
    private void createscrapeOneControl()
    {
        // The white mask is the scratch area. Its collider is shrunk to 0.9 by 0.6 of the sprite
        // and raised by 0.1, and the mask carries both the scratch executor and the input
        // callbacks.
        GameObject whiteMask = NGUIComponentFactory.createSprite<UISprite>(m_LotteryTicketMainPlane, "wihteMask(Control)", m_scrapeLotteryAtlas, "wihteMask", new Vector3(0f, 8.5f, -3f), UIWidget.Pivot.Center, true);
        BoxCollider boxCollider = whiteMask.AddComponent<BoxCollider>();
        boxCollider.isTrigger = true;
        boxCollider.center = new Vector3(0f, 0.1f, 0f);
        boxCollider.size = new Vector3(0.9f, 0.6f, 1f);
        // The executor is added here, so m_manualOperation exists before any handler below can
        // fire; its finish callback is set in addManualOperation.
        addManualOperation(ref whiteMask);
        ButtonBaseBehaviour_mono mono = whiteMask.AddComponent<ButtonBaseBehaviour_mono>();
        // Every drag calls btnOneControlDrag, which only starts a ticket on the first drag. Press
        // and release set the static flag that IsRunning reports, and hover swaps the cursor.
        mono.dragHander = (GameObject target, Vector2 curDelta) =>
        {
            btnOneControlDrag();
        };
        mono.mouseDownHander = (GameObject target, Vector2 curPos) =>
        {
            m_isMouseDown = true;
        };
        mono.mouseUpHander = (GameObject target, Vector2 curPos) =>
        {
            m_isMouseDown = false;
        };
        mono.hoverOver = (GameObject target) =>
        {
            MiscGUITips.instance.SetLotteryCursor();
        };
        mono.hoverOut = (GameObject target) =>
        {
            MiscGUITips.instance.SetGameCursor();
        };

    }


    private void createBtnTip()
    {
        // The counter labels are children of the 10 and 100 buttons, so they move with them.
        // showSurplusTimes fills them and activateBtn empties them.
        m_surplusOfTenLabel = NGUIComponentFactory.createLabel(m_scrapeTenButton, "surplusOfTen(tip)", GlobalFont.font, new Vector3(23f, 0, -1f), 0, UIWidget.Pivot.Center, 15, 0xFFFFD320u, UILabel.Effect.None, 0xFF484848u, false).GetComponent<UILabel>();
        m_surplusOfTenLabel.text = string.Empty;
        m_surplusOfHundredLabel = NGUIComponentFactory.createLabel(m_scrapeHundredButton, "surplusOfHundred(tip)", GlobalFont.font, new Vector3(23f, 0, -1f), 0, UIWidget.Pivot.Center, 15, 0xFFFFD320u, UILabel.Effect.None, 0xFF484848u, false).GetComponent<UILabel>();
        m_surplusOfHundredLabel.text = string.Empty;
    }

    /// <summary>
    /// 彩票系统配置界面（父控件）
    /// </summary>
    private void createLotteryConfigSurface()
    {
        // The config panel hangs under the main plane, so it hides along with it; it starts at the
        // lowered position.
        m_lotterTicketConfigPlane = NGUIComponentFactory.createPanel(m_LotteryTicketMainPlane, "LotterConfig(panel)", m_ConfigPosDown, false);

        // The tween runs from lowered to raised and starts disabled. apperLotteryConfigSurface
        // plays it, and onFinishedLotteryConfigPos reverses it after each run.
        m_lotterTicketConfigPlanePos = m_lotterTicketConfigPlane.AddComponent<TweenPosition>();
        m_lotterTicketConfigPlanePos.from = m_ConfigPosDown;
        m_lotterTicketConfigPlanePos.to = m_ConfigPosTop;
        m_lotterTicketConfigPlanePos.duration = 0.5f;
        m_lotterTicketConfigPlanePos.onFinished = onFinishedLotteryConfigPos;
        m_lotterTicketConfigPlanePos.enabled = false;

        createLotteryConfigBackSprite();

        createScrollSurface();

        createLotteryConfigButton();
    }

    /// <summary>
    /// 彩票系统主界面底层画面控件
    /// </summary>
    private void createLotteryConfigBackSprite()
    {
        GameObject bgConfigMain = NGUIComponentFactory.createSprite<UISprite>(m_lotterTicketConfigPlane, "bgConfigMain(top)", m_lotteryTicketAtlas, "top", new Vector3(0f, 0f, -0.5f), UIWidget.Pivot.Center, true);
        // The trigger collider gives the config background a hit area.
        bgConfigMain.AddComponent<BoxCollider>().isTrigger = true;
    }

    /// <summary>
    /// 彩票系统滚动栅格控件
    /// </summary>
    private void createScrollSurface()
    {
        // The scroll group fades in over 0.45 seconds while the config panel rises. It starts
        // inactive and is only switched on by an arrow click.
        m_vScrollMainPlane = NGUIComponentFactory.createPanel(m_lotterTicketConfigPlane, "vScrollMainPlane(panel)", new Vector3(0f, -0f, -0.1f), false);
        m_vScrollMainPlaneAlpha = m_vScrollMainPlane.AddComponent<TweenAlpha>();
        m_vScrollMainPlaneAlpha.from = 0.0f;
        m_vScrollMainPlaneAlpha.to = 1.0f;
        m_vScrollMainPlaneAlpha.duration = 0.45f;
        m_vScrollMainPlaneAlpha.enabled = false;
        m_vScroll = NGUIComponentFactory.createScrollBar(m_vScrollMainPlane, "Vscroll", m_lotteryTicketAtlas, UIScrollBar.Direction.Vertical, "vScrollBg", "vScroll", new Vector3(17f, 253f, -0.1f), new Vector3(17f, 35.0f, -0.2f), new Vector3(85f, -96f, -1f)).GetComponent<UIScrollBar>();
        m_vScrollPlaneMono = NGUIComponentFactory.createPanel(m_vScrollMainPlane, "vScrollPlane(panel)", new Vector3(0f, 0f, -0f), false).GetComponent<UIPanel>();
        // Soft clipping to a 187 by 310 box centred at (0, -200) limits drawing to the window. The
        // draggable panel's scale of (0, 1, 0) allows only vertical movement, and m_vScroll is its
        // bar.
        m_vScrollPlaneMono.clipping = UIDrawCall.Clipping.SoftClip;
        UIDraggablePanel mono = m_vScrollPlaneMono.gameObject.AddComponent<UIDraggablePanel>();
        mono.verticalScrollBar = m_vScroll;
        mono.scale = new Vector3(0, 1, 0);
        m_vScrollPlaneMono.clipRange = new Vector4(0.0f, -200.0f, 187.0f, 310.0f);
        m_vScrollPlaneMono.clipSoftness = Vector2.one;

        // The tall middle sprite is the scroll content; its collider is widened to 1.3 times the
        // sprite to give it a broader hit area.
        GameObject scrollMiddle = NGUIComponentFactory.createSprite<UISprite>(m_vScrollPlaneMono.gameObject, "ConfigMiddel(sprite)", m_lotteryTicketAtlas, "middle", new Vector3(0f, -359, 0f), UIWidget.Pivot.Center, true);
        BoxCollider boxColliderScrollMiddle = scrollMiddle.AddComponent<BoxCollider>();
        boxColliderScrollMiddle.isTrigger = true;
        boxColliderScrollMiddle.size = new Vector3(1.3f, 1f, 1f);

        m_vScrollMainPlane.SetActive(false);
    }

    /// <summary>
    /// 滚动栅格控件
    /// </summary>
    public void createScrollDetail(Dictionary<int,int> bonusGrade , Dictionary<int,List<int>> dicAnimalID , List<float> listFactor ,  int freeNums = 0)
    {
        // Any null argument logs an error and builds nothing, so the free count is left unchanged
        // as well.
        if ( bonusGrade == null || dicAnimalID == null || listFactor == null)
        {
            Debug.LogError("Error: parameter is null ---KR");
            return;
        }
        // 创建物件
        //  初始化位置
        Vector3 posBounsGrade1_8 = new Vector3(-5f, -299f, -0.3f);
        Vector3 posBounsGrade9_16 = new Vector3(-10f, -138f, -0.3f);
        Vector3 posFacor =          new Vector3(54f, -499f, -0.3f);
        //  赔率
        UILabel content = null ;
        uint color = uint.MaxValue;

        //获取赔率数据
        string str = string.Empty;
 
        // Keys 1 to 7 are read with the indexer, so bonusGrade must hold each of them or a
        // KeyNotFoundException is thrown.
        for (int i = 1; i < 8; i++)  //生成物品赔率
        {
            str = string.Empty;
            str = bonusGrade[i].ToString();
            // Keys 1 to 5 form a green column 32 units apart, starting at y -299. Keys 6 and up
            // form a second column 64 apart, starting at y -138, but only while below
            // bonusGrade.Count: with 8 entries keys 6 and 7 show, with 7 entries only key 6.
            if (i >= 1 && i < 6)   //生成 1——5动物的的颜色
            {
                color = 0xFF00FF00u;
                content = NGUIComponentFactory.createLabel(m_vScrollPlaneMono.gameObject, "Label" + str, GlobalFont.font, posBounsGrade1_8, 0, UIWidget.Pivot.Left, 15, color, UILabel.Effect.None, 0xFF484848u, true).GetComponent<UILabel>();
                content.text = str;
                posBounsGrade1_8.y -= 32.0f;
            }
            else if (i >= 6 && i < bonusGrade.Count)    //生成 6号以后动物的颜色
            {
                color = 0xFFFFD320u;
                content = NGUIComponentFactory.createLabel(m_vScrollPlaneMono.gameObject, "Label" + str, GlobalFont.font, posBounsGrade9_16, 0, UIWidget.Pivot.Left, 15, color, UILabel.Effect.None, 0xFFFF0000u, true).GetComponent<UILabel>();
                content.text = str;
                posBounsGrade9_16.y -= 64.0f;
            }
        }

        // One green label per factor, each named "Label" plus its value, stacked 32 units apart
        // from (54, -499).
        for (int i = 0; i < listFactor.Count; i++) //生成物品倍数
        {
            str = string.Empty;
            str = listFactor[i].ToString();
            color = 0xFF00FF00u;
            content = NGUIComponentFactory.createLabel(m_vScrollPlaneMono.gameObject, "Label" + str, GlobalFont.font, posFacor, 0, UIWidget.Pivot.Center, 15, color, UILabel.Effect.None, 0xFF484848u, true).GetComponent<UILabel>();
            content.text = str;
            posFacor.y -= 32.0f;
        }

        //添加次数list
        m_freeNums += freeNums;
        // freeNums is added to the count rather than assigned, so each call adds more: with 2 left
        // and freeNums 3, the label shows 5.
        m_freeScrapeNum.text = m_freeNums.ToString();
    }

    /// <summary>
    /// 滚动条按钮
    /// </summary>
    private void createLotteryConfigButton()
    {
        // The up and down arrows share one position, and only one is active at a time: up while
        // the panel is lowered, down while it is raised. Both call apperLotteryConfigSurface,
        // whose direction was reversed when the last slide finished.
        m_btnLotteryConfigUP = NGUIComponentFactory.createImageButton(m_lotterTicketConfigPlane, "btnConfigUP(btn)", m_lotteryTicketAtlas, "btnpopup2", "btnpopup1", "btnpopup3", new Vector3(106f, 47f, 1f), new Vector3(0f, -18, -1f), null, null, true);
        m_btnLotteryConfigUP.AddComponent<ButtonBaseBehaviour_mono>().clickHander = (GameObject target)=>{
            // At the guide's congratulation step, the up arrow also completes that step before
            // opening the panel.
            if ( null != m_lotteryGuide && m_lotteryGuide.GuideCongratulate )
            {
                m_lotteryGuide.onBtnCompleteClick();
            }
            if ( m_btnConfigIsCanUse )
            {
                m_btnConfigIsCanUse = false;
                m_vScrollMainPlane.SetActive(true);
                apperLotteryConfigSurface();
            }
        };
        m_btnLotteryConfigUP.SetActive(true);

        m_btnLotteryConfigDOWN = NGUIComponentFactory.createImageButton(m_lotterTicketConfigPlane, "btnConfigDown(btn)", m_lotteryTicketAtlas, "btnpopdown2", "btnpopdown1", "btnpopdown3", new Vector3(106f, 47f, 1f), new Vector3(-0f, -18, -1f), null, null, true);
        m_btnLotteryConfigDOWN.AddComponent<ButtonBaseBehaviour_mono>().clickHander = (GameObject target) =>
        {
            if (m_btnConfigIsCanUse)
            {
                m_btnConfigIsCanUse = false;
                m_vScrollMainPlane.SetActive(true);
                apperLotteryConfigSurface();
            }
        };
        m_btnLotteryConfigDOWN.SetActive(false);

        //帮助说明按钮
        GameObject btnHelp = NGUIComponentFactory.createImageButton(m_lotterTicketConfigPlane, "btnConfigHelp(btn)", m_lotteryTicketAtlas, "btnhelp2", "btnhelp1", "btnhelp3", new Vector3(29f, 30f, 1f), new Vector3(79, -34, -1), null, null, true);
        btnHelp.AddComponent<ButtonBaseBehaviour_mono>().clickHander = (GameObject target)=>{
            createLotteryDeclareSurface();
        };
        //历史记录按钮
        GameObject btnSurprise = NGUIComponentFactory.createImageButton(m_lotterTicketConfigPlane, "btnSurprise(btn)", m_lotteryTicketAtlas, "btnsurprise2", "btnsurprise1", "btnsurprise3", new Vector3(29f, 30f, 1f), new Vector3(-79, -34, -1), null, null, true);
        btnSurprise.AddComponent<ButtonBaseBehaviour_mono>().clickHander = (GameObject target) =>
        {
            // The history button toggles the window built by createLotteryHistoryWindow; nothing
            // happens if it does not exist.
            if (m_ltHistoryWnd != null)
            {
                m_ltHistoryWnd.toggle();
            }
        };
    }

    /// <summary>
    /// 彩票系统玩法说明界面
    /// </summary>
    private void createLotteryDeclareSurface()
    {
        
        // The first click builds the help panel, and later clicks show or hide it while it exists.
        // m_isDeclareSurface follows its active state so that IsRunning reports it.
        if (m_declarePlane != null)
        {
            
            m_declarePlane.SetActive(!m_declarePlane.activeInHierarchy);

            if (m_declarePlane.activeInHierarchy)
            {
                m_isDeclareSurface = true;
            }
            else
            {
                m_isDeclareSurface = false;
            }
        }
        else
        {
            m_isDeclareSurface = true;
            m_declarePlane = NGUIComponentFactory.createPanel(m_topLotteryTicketPlane, "LotteryDeclare(panel)", new Vector3(0f, 0f, -10), false);

            NGUIComponentFactory.createSprite<UISprite>(m_declarePlane, "bgLotteryDeclare(sprite)", m_lotteryTicketAtlas, "helpSprite", new Vector3(0, 0, 0), UIWidget.Pivot.Center, true);

            UIAtlas atlaBag = SpriteAtlasManager.instance.getAtlas(100);
            BoxCollider boxCollider = NGUIComponentFactory.createButton(m_declarePlane, "btnClose(btn)", atlaBag, "btnClose", new Vector3(29.0f, 30.0f, 1.0f), new Vector3(172, 235, -0.1f), true).GetComponent<BoxCollider>();
           
            ButtonBaseBehaviour_mono mono = boxCollider.gameObject.AddComponent<ButtonBaseBehaviour_mono>();

            // The close button destroys the panel and clears the field, so the next help click
            // builds it again from scratch.
            mono.clickHander = (GameObject target) => {

                m_isDeclareSurface = false;
              UnityEngine.Object.Destroy(m_declarePlane);
              m_declarePlane = null;
            };

        }
    }

    /// <summary>
    /// 彩票系统历史记录界面
    /// </summary>
    private void createLotteryHistoryWindow()
    {
        m_ltHistoryWnd = NGUIComponentFactory.createPanel(m_topLotteryTicketPlane, "lotteryHistoryWindow", new Vector3(0f, 0f, 2f), true).AddComponent<LotteryTicketHistory_mono>();
    }

    /// <summary>
    /// 特别得奖界面
    /// </summary>
    private void createLotteryTicketBigPrize()
    {
        NGUIComponentFactory.createPanel(m_topLotteryTicketPlane, "LotteryBigPrize(plane)", new Vector3(0f, 75f, -200f), true).AddComponent<LotteryTicketBigPrizeDisplay_mono>();
        NGUIComponentFactory.createPanel(m_topLotteryTicketPlane, "LotteryActivity(plane)", new Vector3(0f, 0f, -20f), true).AddComponent<LotteryTicketActivity_mono>();
    }

    private bool isLoadGuide = false;  //bugNumber1755
        /// <summary>
        /// 彩票系统子引导界面
        /// </summary>
        private void createLotteryTicketGuide()
    {
        // Verified accounts get no guide; otherwise the level is recomputed from experience.
        // Without a local player, the cached m_wRank is used.
        PlayerInfo playerInfo = GameStatics.instance.getLocalPlayer();
        if (playerInfo != null)
        {
            if (playerInfo.isVerifyAccount)
            {
                return;
            }
            m_wRank = LevelConstraint.instance.getLevelByExp(playerInfo.gameExp);
        }

        // isLoadGuide makes the guide a one-time creation for this instance, even if the guide
        // object is later destroyed.
        if (isLoadGuide)
        {
            return;
        }

        // Only players below level 3 get the guide, added to the sliding panel at z -5.
        if (m_wRank < wRankLimit && m_lotteryGuide == null)
        {
            m_lotteryGuide = NGUIComponentFactory.createPanel(m_LotteryNextTopPlane, "lotteryGuide(plane)", new Vector3(0f, 0f, -5f), false).AddComponent<LotteryTicketGuide>();
            isLoadGuide = true;
        }
    }

	#region 智能刮奖执行器
    /// <summary>
    /// 添加智能刮奖执行器
    /// </summary>
    /// <param name="gameobj"></param>
    private void addManualOperation(ref GameObject gameobj)
    {
        // The finish callback ends a manual ticket: it makes the scratch layer transparent, shows
        // the result and empties the countdown label. createSurplusTimeTips calls Finished on this
        // executor when the countdown runs out.
        if (null != gameobj)
        {
            m_manualOperation = gameobj.AddComponent<LT_ManualOperation_mono>();
            m_manualOperation.finishedHander = () =>
            {
                m_manualOperation.ChangeTransparent();

                m_ltTipInstance.appearResult();
                m_surplusSecondTip.text = string.Empty;
            };
        }
    }
	#endregion
    /// <summary>
    /// 重置抽奖系统功能
    /// </summary>
    public void restoreLottetyState()
    {
        // Clears the scratch area, result panel, executor state and stored reward data, then
        // unlocks every button.
        m_ltResultInstance.clearLotteryScrapeArea();
        m_ltTipInstance.destoryResult();
        m_manualOperation.ReSet();
        LotteryTickeData.instance.rewardData.clear();
        activateBtn();

        // A pending close is completed here. WAITCLOSE becomes COLSE, which the next Update turns
        // into MAINTAIN, sliding the panel away if the main surface is open.
        if (m_lotteryToggle == ToggleState.WAITCLOSE)
        {
            m_lotteryToggle = ToggleState.COLSE;
        }
        // All ticket flags go back to idle values, so the next button press or first drag can
        // start a new ticket.
        m_isCanAskMessage = false;
        m_isEntryHandsel = false;
        m_isMouseFirstOperate = true;
        m_scrapeLotteryMode = ScrapeLotteryMode.SCRAPE_ENABLE;

    }

    #region 按钮组
    /// <summary>
    /// 清除前一个操作（刮奖区、结果区、提示区等操作）
    /// </summary>
    private void clickClear()
    {
        // Only a grade other than NOREREWARD and SMALL clears the window. The side, single, 10,
        // 100 and free buttons call this first, so a finished ticket of a larger grade is wiped
        // before anything else happens.
        m_rewardData = LotteryTickeData.instance.rewardData;

        if ((m_rewardData.rewardGrade != RewardType.NOREREWARD) && (m_rewardData.rewardGrade != RewardType.SMALL))
        {
        
        restoreLottetyState();
        setEmptyBtnActive(false);
        }
    }

    /// <summary>
    /// 打开或关闭右侧的玩法规则空间
    /// </summary>
    private void btnRightSideClick()
    {
        // 非新手、新手通过
        if ( null != m_lotteryGuide && !m_lotteryGuide.GuideOver)
        {
            // A guide that exists and has not finished blocks the side button.
            return;
        }

        this.clickClear();

        // In POINTLESS the panel only slides when no ticket is running, and MAINTAIN shows the
        // maintenance tip. WAITCLOSE, COLSE and OPEN do nothing.
        switch (m_lotteryToggle)
        {
            case ToggleState.POINTLESS:
                {
                    if (m_scrapeLotteryMode == ScrapeLotteryMode.SCRAPE_ENABLE)
                    {
                        apperNextTopPlane();
                    }
                }
                break;
            case ToggleState.MAINTAIN:
                {
                    m_tip = TipType.TIP_MAINTAIN;
                    m_ltTipInstance.createTips("maintain", m_tip);
                }
                break;
            default:
                break;
        }
    }

    private void init()
    {
        // The switch starts in MAINTAIN, so no ticket can be bought until getLotteryToggle(1)
        // moves it to OPEN and the next Update moves it to POINTLESS.
        m_lotteryToggle = ToggleState.MAINTAIN;
        m_scrapeLotteryMode = ScrapeLotteryMode.SCRAPE_ENABLE;
        m_surplusTimes = 0;
    }

    /// <summary>
    /// 单次刮奖刮开区域控件(刮开手机屏)
    /// </summary>
    private void btnOneControlDrag()
    {
        // Acts only on the first drag while idle and open; in maintenance, every drag shows the
        // maintenance tip instead.
        if (m_isMouseFirstOperate && m_scrapeLotteryMode == ScrapeLotteryMode.SCRAPE_ENABLE && m_lotteryToggle == ToggleState.POINTLESS)
        {
            // While a guide exists, a drag runs the guided ticket without any gold or level check.
            // Once the guide is over or at its congratulation step, the drag does nothing, and
            // m_isMouseFirstOperate stays true.
            if (null != m_lotteryGuide)
            {
                // 引导是否结束
                if (!m_lotteryGuide.GuideOver && !m_lotteryGuide.GuideCongratulate)
                {
                    shieldBtn();
                    m_scrapeLotteryMode = ScrapeLotteryMode.SCRAPE_MANUALSONE;
                    m_lotteryGuide.guideScrapeLottery();
                    Debug.Log("Log : LotteryTicketGuide,btnOneControlDrag ---KR");
                }
                else
                {
                    m_scrapeLotteryMode = ScrapeLotteryMode.SCRAPE_ENABLE; // 引导结束正常进行
                    return;
                }
            }
            else
            {
                //是否符合等级条件
                if (!getCoinLimit() || !getRankLimit())
                {
                    return;
                }
                // Reached only when both checks pass. Gold is checked before level and || stops at
                // the first failure, so a player short of both sees only the no-coin tip.
                m_scrapeLotteryMode = ScrapeLotteryMode.SCRAPE_MANUALSONE;
                shieldBtn();
                m_isCanAskMessage = true;
                // The request goes out here. repeatAsk ignores SCRAPE_MANUALSONE, so the flag
                // raised above does not cause a second request.
                LotteryTickeData.instance.askMessageFromServers(1074);
            }
            m_isMouseFirstOperate = false;
        }
        else if (m_lotteryToggle == ToggleState.MAINTAIN)
        {
            m_tip = TipType.TIP_MAINTAIN;
            m_ltTipInstance.createTips("maintain", m_tip);
        }
    }
    /// <summary>
    /// 单次刮奖功能按钮
    /// </summary>
    public void btnOneButtonClick()
    {
        if (m_scrapeLotteryMode == ScrapeLotteryMode.SCRAPE_ENABLE && m_lotteryToggle == ToggleState.POINTLESS)
        {
            if (null != m_lotteryGuide)
            {
                // With a guide present, only GuideCongratulate decides. Before that step the
                // guided ticket runs with no gold or level check; at that step the click does
                // nothing.
                if (!m_lotteryGuide.GuideCongratulate)
                {
                    m_scrapeLotteryMode = ScrapeLotteryMode.SCRAPE_AUTOONE;
                    shieldBtn();
                    m_lotteryGuide.guideScrapeLottery();
                    Debug.Log("Log : LotteryTicketGuide,btnOneButtonClick ---KR");
                }
                else
                {
                    m_scrapeLotteryMode = ScrapeLotteryMode.SCRAPE_ENABLE;
                    return;
                }
            }
            else
            {
                // clickClear runs before the checks, so a finished large win is cleared even if
                // the new ticket is then refused.
                this.clickClear();

                //是否符合等级条件
                if (!getCoinLimit() || !getRankLimit())
                {
                    return;
                }
                m_scrapeLotteryMode = ScrapeLotteryMode.SCRAPE_AUTOONE;
                shieldBtn();
                m_isCanAskMessage = true;
                LotteryTickeData.instance.askMessageFromServers(1074);
            }
        }
        else
        {
            // When the window is closed or busy, createWhichTips picks which tip to show.
            createWhichTips();
        }
    }
    /// <summary>
    /// 设置10次连刮模式
    /// </summary>
    private void btnTenButtonClick()
    {
        if (m_scrapeLotteryMode == ScrapeLotteryMode.SCRAPE_ENABLE && m_lotteryToggle == ToggleState.POINTLESS)
        {
            this.clickClear();
            // Any guide object, finished or not, blocks the 10 button; the player only gets a log
            // line.
            if (null != m_lotteryGuide)
            {
                Debug.Log("Log : LotteryTicketGuide,btnTenButtonClick ---KR");
                return;
            }

            //是否符合等级条件
            if (!getCoinLimit() || !getRankLimit())
            {
                return;
            }
            // No request is sent here. The raised flag lets the next Update's repeatAsk check the
            // gold again and send the run's first request.
            m_isCanAskMessage = true;
            m_scrapeLotteryMode = ScrapeLotteryMode.SCRAPE_AUTOTENS;

            // The counter starts at 10 and is shown on the button; changeLotteryNums lowers it by
            // one per ticket.
            m_surplusTimes = 10;
            showSurplusTimes();

            shieldBtn();
        }
        else
        {
            createWhichTips();
        }
    }

    private void btnHundredButtonClick()
    {
        if (m_scrapeLotteryMode == ScrapeLotteryMode.SCRAPE_ENABLE && m_lotteryToggle == ToggleState.POINTLESS)
        {
            this.clickClear();
            // As with the 10 button, any guide blocks the run, repeatAsk sends the first request
            // on the next Update, and the counter starts at 100.
            if (null != m_lotteryGuide)
            {
                Debug.Log("Log : LotteryTicketGuide,btnTenButtonClick ---KR");
                return;
            }

            //是否符合等级条件
            if (!getCoinLimit() || !getRankLimit())
            {
                return;
            }
            m_isCanAskMessage = true;
            m_scrapeLotteryMode = ScrapeLotteryMode.SCRAPE_AUTOHUNDRED;

            m_surplusTimes = 100;
            showSurplusTimes();

            shieldBtn();
        }
        else
        {
            createWhichTips();
        }

    }

    private void btnFreeButtonClick()
    {
        if (m_scrapeLotteryMode == ScrapeLotteryMode.SCRAPE_ENABLE && m_lotteryToggle == ToggleState.POINTLESS)
        {
            this.clickClear();
            if (null != m_lotteryGuide)
            {
                Debug.Log("Log : LotteryTicketGuide,btnFreeButtonClick ---KR");
                return;
            }

            // Free tickets skip the gold check. They need only the level and at least one ticket
            // left.
            if (!getRankLimit())
            {
                return;
            }

            if (m_freeNums <= 0)
            {
                return;
            }

            m_scrapeLotteryMode = ScrapeLotteryMode.SCRAPE_FREE;
            shieldBtn();
            m_isCanAskMessage = true;
            // Free tickets use their own request code rather than the one paid tickets send.
            LotteryTickeData.instance.askMessageFromServers(1077);
        }
        else
        {
            createWhichTips();
        }
    }

    /// <summary>
    /// 检验玩家等级是否符合收费的基本条件(需要提示内容)
    /// </summary>
    /// <returns></returns>
    private bool getRankLimit()
    {
        // Each check reads the player again and shows its own tip on failure, so callers only need
        // to return on false.
        m_wRank = LevelConstraint.instance.getLevelByExp(GameStatics.instance.getLocalPlayer().gameExp);
        if (m_wRank < wRankLimit)
        {
            m_tip = TipType.TIP_GRADE;
            m_ltTipInstance.createTips("tipGrade", m_tip);
            return false;
        }
        return true;
    }
    /// <summary>
    /// 检查玩家金币是否满足刮奖的基本要求
    /// </summary>
    /// <returns></returns>
    private bool getCoinLimit()
    {
        // Reads gold from the local player each time, so a balance changed since the last ticket
        // is taken into account.
        m_GoldCoin = GameStatics.instance.getLocalPlayer().userData.lGoldCoin;
        if (m_GoldCoin < m_GoldLimit)
        {
            m_tip = TipType.TIP_NOCOIN2;
            m_ltTipInstance.createTips("tipNoCoin2", m_tip);
            return false;
        }
        return true;
    }
    /// <summary>
    /// 点击按钮创建Tip操作
    /// </summary>
    private void createWhichTips()
    {

        // Maintenance wins over everything else. Otherwise a wait tip appears only for the four
        // running modes, and clicks during a free ticket, while idle or in SCRAPE_INTIAL show
        // nothing.
        if (m_lotteryToggle == ToggleState.MAINTAIN)
        {
            m_tip = TipType.TIP_MAINTAIN;
            m_ltTipInstance.createTips("maintain", m_tip);
        }
        else
        {
            switch (m_scrapeLotteryMode)
            {
                case ScrapeLotteryMode.SCRAPE_MANUALSONE:
                case ScrapeLotteryMode.SCRAPE_AUTOONE:
                case ScrapeLotteryMode.SCRAPE_AUTOTENS:
                case ScrapeLotteryMode.SCRAPE_AUTOHUNDRED:
                    m_tip = TipType.TIP_WAIT;
                    m_ltTipInstance.createTips("tipWait", m_tip);
                    break;
            }

        }
    }
    #endregion
    #region 左侧全球大奖界面控制
    /// <summary>
    /// 外敷施加动画后的动作
    /// </summary>
    /// <param name="tweener"></param>
    private void onFinishedNextLotteryPlane(UITweener tweener)
    {
        // The direction of the run that just ended is read from from. A start at the left means
        // the panel slid right, so the main plane is hidden; from and to are then swapped. For
        // example, the first Play goes from x 415 to 607 and sets up the next one to go from 607
        // to 415.
        if (m_lotteryNextTopPos.from == m_posMainPlaneLeft)
        {
            m_lotteryNextTopPos.from = m_posMainPlaneRight;
            m_lotteryNextTopPos.to = m_posMainPlaneLeft;
            m_LotteryTicketMainPlane.SetActive(false);
            m_mainSurfaceOpen = false;
        }
        else
        {
            m_lotteryNextTopPos.from = m_posMainPlaneLeft;
            m_lotteryNextTopPos.to = m_posMainPlaneRight;
            m_mainSurfaceOpen = true;
        }
    }
    /// <summary>
    /// 显示或开启玩法规则以及全球大奖界面
    /// </summary>
    private void apperNextTopPlane()
    {
        // Before sliding right, the config panel is lowered. Before sliding back, the main plane
        // is shown again so it is visible during the move.
        if (m_lotteryNextTopPos.from == m_posMainPlaneLeft)
        {
            resetConfigSurfaceState();
        }
        else
        {
            m_LotteryTicketMainPlane.SetActive(true);
        }
        // Reset then Play(true) runs the tween forward along the from and to just left by the last
        // finish.
        m_lotteryNextTopPos.Reset();
        m_lotteryNextTopPos.Play(true);
    }
    /// <summary>
    /// 恢复到最先界面
    /// </summary>
    public void resetNextTopPlane()
    {
        // Lowers the config panel, then slides the main panel back to the left from wherever it
        // is, even mid-tween. Because from is the current spot and not the left point,
        // onFinishedNextLotteryPlane takes its else branch, which restores left and right and
        // marks the main surface open.
        this.resetConfigSurfaceState();
        if (m_lotteryNextTopPos.gameObject.transform.localPosition != m_posMainPlaneLeft)
        {
            m_LotteryTicketMainPlane.SetActive(true);
            m_lotteryNextTopPos.from = m_lotteryNextTopPos.gameObject.transform.localPosition;
            m_lotteryNextTopPos.to = m_posMainPlaneLeft;
            m_lotteryNextTopPos.Reset();
            m_lotteryNextTopPos.Play(true);
        }
    }

    /// <summary>
    /// 屏蔽每个动作
    /// </summary>
    private void shieldBtn()
    {
        // The running mode's button gets its 4 sprite and the others their 3 sprite, and the free
        // collider is switched off in each listed mode. Any other mode leaves the buttons as they
        // are.
        switch (m_scrapeLotteryMode)
        {
            case ScrapeLotteryMode.SCRAPE_MANUALSONE:
                {
                    UnityUtils.SetImageButtonInvalid(m_scrapeOneButton.GetComponent<UIImageButton>(), "btnone3");
                    UnityUtils.SetImageButtonInvalid(m_scrapeTenButton.GetComponent<UIImageButton>(), "btnten3");
                    UnityUtils.SetImageButtonInvalid(m_scrapeHundredButton.GetComponent<UIImageButton>(), "btnHundred3");
                    m_scrapeFree.GetComponent<BoxCollider>().enabled = false;
                    break;
                }
            case ScrapeLotteryMode.SCRAPE_AUTOONE:
                {
                    UnityUtils.SetImageButtonInvalid(m_scrapeOneButton.GetComponent<UIImageButton>(), "btnone4");
                    UnityUtils.SetImageButtonInvalid(m_scrapeTenButton.GetComponent<UIImageButton>(), "btnten3");
                    UnityUtils.SetImageButtonInvalid(m_scrapeHundredButton.GetComponent<UIImageButton>(), "btnHundred3");
                    m_scrapeFree.GetComponent<BoxCollider>().enabled = false;
                    break;
                }
            case ScrapeLotteryMode.SCRAPE_AUTOTENS:
                {
                    UnityUtils.SetImageButtonInvalid(m_scrapeOneButton.GetComponent<UIImageButton>(), "btnone3");
                    UnityUtils.SetImageButtonInvalid(m_scrapeTenButton.GetComponent<UIImageButton>(), "btnten4");
                    UnityUtils.SetImageButtonInvalid(m_scrapeHundredButton.GetComponent<UIImageButton>(), "btnHundred3");
                    m_scrapeFree.GetComponent<BoxCollider>().enabled = false;
                    break;
                }
            case ScrapeLotteryMode.SCRAPE_AUTOHUNDRED:
                {
                    UnityUtils.SetImageButtonInvalid(m_scrapeOneButton.GetComponent<UIImageButton>(), "btnone3");
                    UnityUtils.SetImageButtonInvalid(m_scrapeTenButton.GetComponent<UIImageButton>(), "btnten3");
                    UnityUtils.SetImageButtonInvalid(m_scrapeHundredButton.GetComponent<UIImageButton>(), "btnHundred4");
                    m_scrapeFree.GetComponent<BoxCollider>().enabled = false;
                    break;
                }
            case ScrapeLotteryMode.SCRAPE_FREE:
                {
                    UnityUtils.SetImageButtonInvalid(m_scrapeOneButton.GetComponent<UIImageButton>(), "btnone3");
                    UnityUtils.SetImageButtonInvalid(m_scrapeTenButton.GetComponent<UIImageButton>(), "btnten3");
                    UnityUtils.SetImageButtonInvalid(m_scrapeHundredButton.GetComponent<UIImageButton>(), "btnHundred3");
                    m_scrapeFree.GetComponent<BoxCollider>().enabled = false;
                    break;
                }
        }
    }
    /// <summary>
    /// 激活每个动作
    /// </summary>
    public void activateBtn()
    {
        // Empties both counters, gives each image button back the three sprites set in
        // createLotteryTicketMainPlaneButton and switches the free collider back on.
        m_surplusOfTenLabel.text = string.Empty;
        m_surplusOfHundredLabel.text = string.Empty;
        UnityUtils.SetImageButtonValid(m_scrapeOneButton.GetComponent<UIImageButton>(), "btnone2", "btnone1", "btnone3");
        UnityUtils.SetImageButtonValid(m_scrapeTenButton.GetComponent<UIImageButton>(), "btnten2", "btnten1", "btnten3");
        UnityUtils.SetImageButtonValid(m_scrapeHundredButton.GetComponent<UIImageButton>(), "btnHundred2", "btnHundred1", "btnHundred3");
        m_scrapeFree.GetComponent<BoxCollider>().enabled = true;
    }
    #endregion
    #region 彩票系统配置栏面板（滑动条控制）
    private void onFinishedLotteryConfigPos(UITweener tweener)
    {
        // The end point shows the direction. After rising, the slide is reversed, the fade is set
        // from 1 to 0 over 0.5 s and the down arrow shows. After lowering, the slide is set to
        // rise again, the fade from 0 to 1 over 0.45 s, the scroll group is hidden and the up
        // arrow shows. Either way the arrows take clicks again.
        if (m_lotterTicketConfigPlanePos.to == m_ConfigPosTop)
        {
            m_lotterTicketConfigPlanePos.enabled = false;
            m_lotterTicketConfigPlanePos.from = m_ConfigPosTop;
            m_lotterTicketConfigPlanePos.to = m_ConfigPosDown;

            m_vScrollMainPlaneAlpha.enabled = false;
            m_vScrollMainPlaneAlpha.from = 1.0f;
            m_vScrollMainPlaneAlpha.to = 0.0f;
            m_vScrollMainPlaneAlpha.duration = 0.5f;

            m_btnLotteryConfigUP.SetActive(false);
            m_btnLotteryConfigDOWN.SetActive(true);

            m_btnConfigIsCanUse = true;
        }
        else
        {
            m_lotterTicketConfigPlanePos.enabled = false;
            m_lotterTicketConfigPlanePos.from = m_ConfigPosDown;
            m_lotterTicketConfigPlanePos.to = m_ConfigPosTop;

            m_vScrollMainPlaneAlpha.enabled = false;
            m_vScrollMainPlaneAlpha.from = 0.0f;
            m_vScrollMainPlaneAlpha.to = 1.0f;
            m_vScrollMainPlaneAlpha.duration = 0.45f;
            m_vScrollMainPlane.SetActive(false);

            m_btnLotteryConfigUP.SetActive(true);
            m_btnLotteryConfigDOWN.SetActive(false);

            m_btnConfigIsCanUse = true;
        }
    }
    /// <summary>
    /// 彩票系统配置界面
    /// </summary>
    private void apperLotteryConfigSurface()
    {
        // Plays the slide and the fade together. The same call opens or closes the panel,
        // depending on how the last finish left from and to.
        m_lotterTicketConfigPlanePos.enabled = true;
        m_lotterTicketConfigPlanePos.Reset();
        m_lotterTicketConfigPlanePos.Play(true);

        m_vScrollMainPlaneAlpha.enabled = true;
        m_vScrollMainPlaneAlpha.Reset();
        m_vScrollMainPlaneAlpha.Play(true);
    }
    /// <summary>
    /// 重置整个配置界面
    /// </summary>
    private void resetConfigSurfaceState()
    {
        // If the panel is not lowered, it slides from its current spot down. With to set to
        // m_ConfigPosDown, the finish handler takes its lowering branch and hides the scroll
        // group.
        if (m_lotterTicketConfigPlanePos.gameObject.transform.localPosition != m_ConfigPosDown)
        {
            m_lotterTicketConfigPlanePos.from = m_lotterTicketConfigPlanePos.gameObject.transform.localPosition;
            m_lotterTicketConfigPlanePos.to = m_ConfigPosDown;
            this.apperLotteryConfigSurface();
        }
    }
    #endregion
    #region 次数状态变化
    /// <summary>
    /// 显示连刮次数
    /// </summary>
    private void showSurplusTimes()
    {
        // Writes the counter for the running mode; other modes change no label.
        switch (m_scrapeLotteryMode)
        {
            case ScrapeLotteryMode.SCRAPE_AUTOTENS:
                m_surplusOfTenLabel.text = m_surplusTimes.ToString();
                break;
            case ScrapeLotteryMode.SCRAPE_AUTOHUNDRED:
                m_surplusOfHundredLabel.text = m_surplusTimes.ToString();
                break;
            case ScrapeLotteryMode.SCRAPE_FREE:
                m_freeScrapeNum.text =m_freeNums.ToString();
                break;
        }
    }
    /// <summary>
    /// 减少连续刮奖次数
    /// </summary>
    private void subSurplusTimes()
    {
        // Example: after the 10 button, m_surplusTimes is 10; one changeLotteryNums makes it 9,
        // and the 10 button shows "9". In free mode the free count drops instead.
        switch (m_scrapeLotteryMode)
        {
            case ScrapeLotteryMode.SCRAPE_AUTOTENS:
            case ScrapeLotteryMode.SCRAPE_AUTOHUNDRED:
                m_surplusTimes--;
                break;
            case ScrapeLotteryMode.SCRAPE_FREE:
                m_freeNums--;
                break;

        }
    }
    /// <summary>
    /// 取得奖购彩券
    /// </summary>
    public void addSurplusTimes(int freeScrapeNums)
    {
        // Adds rather than replaces, then redraws the label; a negative argument lowers the count.
        m_freeNums += freeScrapeNums;
        m_freeScrapeNum.text = m_freeNums.ToString();
    }
    /// <summary>
    /// 改变连刮
    /// </summary>
    public void changeLotteryNums()
    {
        // Lowers the count, then redraws it, so the label always shows the new value.
        subSurplusTimes();
        showSurplusTimes();
    }
	#endregion
    #region 系统状态变化
    /// <summary>
    /// 开启或关闭系统开关的状态标志符
    /// </summary>
    /// <param name="toggle"></param>
    public void getLotteryToggle(int toggle)
    {
        // Code 0 asks to close and acts only from POINTLESS; code 1 asks to open and acts only
        // from MAINTAIN. Other codes and states are ignored, and toggleLotteryFunction completes
        // the change on the next Update.
        switch (toggle)
        {
            case 0:
                if (m_lotteryToggle == ToggleState.POINTLESS)
                {
                    m_lotteryToggle = ToggleState.WAITCLOSE;
                    Debug.Log("log : lottery toggle is WAITCLOSE ! : 208 --KR");
                }
                break;
            case 1:
                if (m_lotteryToggle == ToggleState.MAINTAIN)
                {
                    m_lotteryToggle = ToggleState.OPEN;
                    Debug.Log("log : lottery toggle is OPEN ! : 208 --KR");
                }
                break;
        }
    }
    /// <summary>
    /// 根据抽奖开关状态设置相应的功能(开启或关闭)
    /// </summary>
    private void toggleLotteryFunction()
    {
        // OPEN and COLSE each last one frame: this switch turns them into POINTLESS or MAINTAIN on
        // the next Update.
        switch (m_lotteryToggle)
        {
            // The close tip is shown once per closing cycle, and m_isShowWillCloseTip is reset
            // when the state reaches MAINTAIN or POINTLESS. WAITCLOSE lets a ticket in progress
            // finish; restoreLottetyState turns it into COLSE, or it turns at once when idle.
            case ToggleState.WAITCLOSE:
                if (m_isShowWillCloseTip)
                {
                    m_isShowWillCloseTip = false;
                    m_tip = TipType.TIP_WILLCLOSE;
                    m_ltTipInstance.createTips("willClose", m_tip);
                }
                if (m_scrapeLotteryMode == ScrapeLotteryMode.SCRAPE_ENABLE)
                {
                    m_lotteryToggle = ToggleState.COLSE;
                }
                break;
            case ToggleState.COLSE:
                // Closing slides the panel away only if the main surface is shown and idle. It
                // then sets SCRAPE_INTIAL, which no button or drag accepts, until OPEN sets
                // SCRAPE_ENABLE again.
                m_lotteryToggle = ToggleState.MAINTAIN;

                if (m_mainSurfaceOpen && m_scrapeLotteryMode == ScrapeLotteryMode.SCRAPE_ENABLE)
                {
                    apperNextTopPlane();
                }

                m_scrapeLotteryMode = ScrapeLotteryMode.SCRAPE_INTIAL;

                m_isShowWillCloseTip = true;
                break;
            case ToggleState.OPEN:
                m_lotteryToggle = ToggleState.POINTLESS;
                
                m_isShowWillCloseTip = true;
                m_scrapeLotteryMode = ScrapeLotteryMode.SCRAPE_ENABLE;
                break;
            default:
                break;
        }
    }
    #endregion
    #region 结果确认
    /// <summary>
    /// 彩金翻牌界面
    /// </summary>
    /// <param name="bonus">转变的彩金</param>
    public void lotteryAgainLink(int bonus , int isCrystal)
    {
        // While this panel is shown, m_isReLink makes IsRunning true; its close button clears the
        // flag and destroys the panel.
        m_isReLink = true;
        GameObject tempDeclarePlane = NGUIComponentFactory.createPanel(m_topLotteryTicketPlane, "LotteryDeclare(panel)", new Vector3(0f, 140, -0), false);
        // isCrystal 0 picks the "common22" background and any other value "common33";
        // ShowNumResult draws bonus as digits over it.
        string strBackGroud="common33";
        if (isCrystal == 0)
        {
            strBackGroud = "common22";
        }
        ShowNumResult.instance.createNumSprite(tempDeclarePlane, m_lotteryTicketAtlas, bonus.ToString(), strBackGroud, new Vector3(20f, -28f, -1f), new Vector3(14, 25, 1), "b");
        NGUIComponentFactory.createSprite<UISprite>(tempDeclarePlane, "lostline(sprite)", m_lotteryTicketAtlas, "lostline", new Vector3(0, 0, 0), UIWidget.Pivot.Center, true);

        UIAtlas atlaBag = SpriteAtlasManager.instance.getAtlas(100);
        BoxCollider boxCollider = NGUIComponentFactory.createButton(tempDeclarePlane, "btnClose(btn)", atlaBag, "btnClose", new Vector3(29.0f, 30.0f, 1.0f), new Vector3(130.0f, -26.0f, -0.1f), true).GetComponent<BoxCollider>();
        ButtonBaseBehaviour_mono mono = boxCollider.gameObject.AddComponent<ButtonBaseBehaviour_mono>();

        mono.clickHander = (GameObject target) => {
            m_isReLink = false;
            Destroy(tempDeclarePlane);
            tempDeclarePlane = null;
        };

    }
    #endregion
    #region 
    /// <summary>
    /// True if any of the three static flags is set. The single | evaluates all three, which makes
    /// no difference for plain fields.
    /// </summary>
    public static bool IsRunning()
    {
        // 比较了三种状态
        return m_isMouseDown | m_isDeclareSurface | m_isReLink;
    }

    /// <summary>
    ///  智能刮奖单次刮奖剩余持续时间
    /// </summary>
    private void scrapeOneCostTime()
    {
        // The countdown exists only for a manual single ticket. In any other mode, or before the
        // executor exists, the label is kept empty.
        if (null == m_manualOperation || m_scrapeLotteryMode != ScrapeLotteryMode.SCRAPE_MANUALSONE)
        {
            m_surplusSecondTip.text = string.Empty;
            return;
        }

        // While the player is scratching, the layer is already transparent or an overlay is up,
        // any scheduled countdown is cancelled and reset to 4 seconds.
        if (m_manualOperation.IsScratch() || m_manualOperation.IsTransparent() || m_isEntryHandsel)
        {
            if (IsInvoking("createSurplusTimeTips"))
            {
                CancelInvoke("createSurplusTimeTips");
            }
            m_toggleInvoking = true;
            m_surplusSecond = 4;
            m_surplusSecondTip.text = string.Empty;
        }
        else
        {
            // Otherwise the countdown is scheduled once: after 6 idle seconds
            // createSurplusTimeTips runs every second. It shows 4s, 3s, 2s, 1s and 0s from second
            // 6 to 10, and at second 11 the executor is finished.
            if (m_toggleInvoking)
            {
                m_toggleInvoking = false;
                InvokeRepeating("createSurplusTimeTips", 6, 1);
            }

        }
    }

    private void createSurplusTimeTips()
    {
        // Shows the value and then lowers it. After "0s" the value is -1, so the next call stops
        // the repeat, restores 4 and calls Finished on the executor.
        if (m_surplusSecond >= 0)
        {
            m_surplusSecondTip.text = m_surplusSecond.ToString() + "s";
            m_surplusSecond--;
        }
        else
        {
            CancelInvoke("createSurplusTimeTips");
            m_surplusSecond = 4;
            m_manualOperation.Finished();
        }
    }
    #endregion
    #region 提供调用
    /// <summary>
    /// Static access to the copy that ran Awake last.
    /// </summary>
    public static LotteryTicketBehaviour_mono instance
    {
        get { return m_instance; }
    }
    public bool IsScrapeing
    {
        get { return m_isScrapeing; }
        set { m_isScrapeing = value; }
    }
    public UIAtlas LotteryTicketAtlas
    {
        get { return m_lotteryTicketAtlas; }
    }
    /// <summary>
    /// Setting this changes only the mode; buttons are not locked or unlocked, and no request is
    /// sent.
    /// </summary>
    public ScrapeLotteryMode scrapeLotteryMode
    {
        get { return m_scrapeLotteryMode; }
        set { m_scrapeLotteryMode = value; }
    }
    public TipType Tip
    {
        get { return m_tip; }
    }

    public bool isCanAskMessage
    {
        get { return m_isCanAskMessage; }
        set { m_isCanAskMessage = value; }
    }
    public int SurplusTimes
    {
        get { return m_surplusTimes; }
    }
    public bool IsEntryHandsel
    {
        get { return m_isEntryHandsel; }
    }
    public ToggleState LotteryToggle
    {
        get { return m_lotteryToggle; }
    }
    public LotteryTicketGuide LotteryGuide
    {
        get { return m_lotteryGuide; }
    }
    public bool enoughMoney
    {
        get { return m_enoughMoney; }
    }
    /// <summary>
    /// The setter replaces the count and redraws the free label. The label only exists after Awake,
    /// so the setter needs Awake to have run.
    /// </summary>
    public int freeScrapeNums
    {
        get { return m_freeNums; }
        set
        {
            m_freeNums = value;            
            m_freeScrapeNum.text = m_freeNums.ToString();
        }
    }
    #endregion
}
