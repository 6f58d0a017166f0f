/*
 * Builds and wires the main game screen's UI. initialize finds named image buttons in the scene
 * and attaches a click behaviour that routes each one to a handler. It then creates the feature
 * windows as NGUI panels or components, caches the panel roots and atlases, and publishes this
 * object in GameKernalObjects.s_guiImplMgr. Several handlers defer to the base class's
 * toggleWindow with a numeric id, while the balance handler steps a request state kept in
 * BalanceWindowBehaviour_mono.BalanceState. GameMessagePopup shows one message at a time: it holds
 * it, fades it out, then pulls the next queued message.
 */
using System;
using UnityEngine;

public class GUIManagerImpl_mono : GUIManagerBase_mono {
    public const string BUY_COIN = "Image Button (buy coin)";
    public const string RECHARGE = "Image Button (recharge)";
    public const string BACK_PACK = "Image Button (backpack)";
    public const string COMPOSE = "Image Button (compose)";
    public const string BALANCE = "Image Button (balance)";
    public const string RANKINGS = "Image Button (rankings)";
    public const string CHAT = "Image Button (chat)";
    public const string SETTING = "Image Button (setting)";
    public const string HELP = "Image Button (help)";
    public const string RANKING = "Image Button (Ranking)";

    /// <summary>
    /// Created on the first click of the "Other test" debug button and reused on every later click.
    /// </summary>
    private ItemGetAnimation ani;

    /// <summary>
    /// Cursor into the debug drop tables in OnGUI. It is advanced before use, so the first click
    /// plays entry 1, not entry 0.
    /// </summary>
    int m_index = 0;

    /// <summary>
    /// Filled once in initialize, so the light toggle only affects lights that were in the scene at
    /// that moment.
    /// </summary>
    private Light[] m_lights;
    private bool m_lightOn = true;

    public ChatModule m_chatModule;
    public BagViewBehaviour m_bagView;
    public BuyBulletWindowBehaviour_mono m_buyBulletWindow;
    public BalanceWindowBehaviour_mono m_balanceWindow;
    public UIAtlas m_foundationUIAtlas;
    public UIAtlas m_commonUIAtlas;
    public UIAtlas m_balanceUIAtlas;
    public FundationUIBehaviour m_fundationUI;
    public QuickCollectingBehaviour_mono m_quickColWindow;
    /// <summary>
    /// Created lazily by showMessage and then kept, so messages added while one is showing join the
    /// same popup's queue.
    /// </summary>
    private GameMessagePopup m_message;
    /// <summary>
    /// Stays null until CreatePlayGuide is called; callers of the playGuide getter must handle
    /// null.
    /// </summary>
    private PlayGuideHint m_playGuide;
    public PullarDropItemsShow_mono m_pullarShow;

    public RankingWindowBehaviour_mono m_rankingButtonWindow;
    public ActivityWindowBehaviour_mono m_activityWindow;

    /// <summary>
    /// Anchors under the main game panel, collected on the first SetMainGamePanelVisibility call
    /// and reused afterwards. Anchors added later are not picked up.
    /// </summary>
    private UIAnchor[] m_anchorArray;

    public LotteryTicketBehaviour_mono m_LotteryTicketWindow;
    public CornucopiaView m_cornucopiaView;
    public ColloctFlower_mono m_colloctFlowerWindow;

	public QuickLevelUp_mono m_quickLevelUpWindow;
    public SelectedHeadBehaviour_mono m_SelectedHeadWindow;
    //签到
    public HitFoxAndSignin_mono m_SignInWindow;
    public WeiboShare_mono m_weiboShareWindow;
    //活动列表
    public ActivityPopupBtnList_mono m_activityPopupBtns;

	/// <summary>
	/// Order matters here: the panel roots are cached before the methods that parent windows to
	/// them, and the ranking button is created before it is looked up by name.
	/// </summary>
	public override void initialize()
	{
		base.initialize();
		
		GameObject obj = null;
		
		// Buttons are found by their exact scene names. setButtonBehaviour logs an error and skips
		// a name that is not found.
		obj = GameObject.Find(BUY_COIN);
		setButtonBehaviour(obj, onBtnBuyCoinClick);
		obj = GameObject.Find(RECHARGE);
		setButtonBehaviour(obj, onRechargeClick);
		obj = GameObject.Find(BACK_PACK);
		setButtonBehaviour(obj, onBtnBackPackClick);
        
        // set back pack button cannot be clicked manually
        UnityUtils.SetImageButtonInvalid(obj.GetComponent<UIImageButton>());

		obj = GameObject.Find(COMPOSE);
		setButtonBehaviour(obj, onBtnComposeClick);
		obj = GameObject.Find(BALANCE);
		setButtonBehaviour(obj, onBtnBalanceClick);
		obj = GameObject.Find(RANKINGS);
		setButtonBehaviour(obj, onBtnRankingsClick);
		obj = GameObject.Find(CHAT);
		setButtonBehaviour(obj, onBtnChatClick);
		obj = GameObject.Find(SETTING);
		setButtonBehaviour(obj, onBtnSettingClick);
		obj = GameObject.Find(HELP);
		setButtonBehaviour(obj, onBtnHelpClick);
		
		// These panels are parented to GameKernalObjects.s_mainGamePanel, which this method does
		// not assign, so it has to be set before initialize runs.
		createFundationUI();
		createChatModule();
		createBuyBulletWindow();
		createBalanceWindow();
		createBagViewWindow();
		createCornucopiaWindow();
		createOptionsWindow();
        createHelpWindow();

		// create global components
		gameObject.AddComponent<Helper_mono>();
		gameObject.AddComponent<SmallGameHintMgr>();
		gameObject.AddComponent<DropCoinHintManager>();
		gameObject.AddComponent<BossHintManager>();
		gameObject.AddComponent<DropItemHintMgr>();
		gameObject.AddComponent<WeaponManager>();

		// FindSceneObjectsOfType returns Object[]; the cast through object makes it a Light[] for
		// the toggle loop in OnGUI.
		m_lights = (Light[])(object)UnityEngine.Object.FindSceneObjectsOfType(typeof(Light));

        // NGUI panels
        NGUIPanelObjects.s_bottomPanel      = GameObject.Find( "bottomPanel" );
        NGUIPanelObjects.s_topPanel         = GameObject.Find( "topPanel" );
        NGUIPanelObjects.s_rightPanel       = GameObject.Find( "rightPanel" );
        NGUIPanelObjects.s_leftPanel        = GameObject.Find( "leftPanel" );
        NGUIPanelObjects.s_centerPanel      = GameObject.Find( "centerPanel" );
        NGUIPanelObjects.s_hintPanel        = GameObject.Find( "hintPanel" );
        NGUIPanelObjects.s_bossHintPanel    = GameObject.Find( "bossHintPanel" );

        // The atlases are fetched by id from the shared SpriteAtlasManager and kept in public
        // fields that other code can read.
        m_foundationUIAtlas = SpriteAtlasManager.instance.getAtlas(200);
        m_commonUIAtlas     = SpriteAtlasManager.instance.getAtlas(100);
        m_balanceUIAtlas    = SpriteAtlasManager.instance.getAtlas(201);
        
        // Other code reaches this manager through this static, so it becomes valid only once
        // initialize has reached this point.
        GameKernalObjects.s_guiImplMgr = this;

        // Cleared on every initialize; the guide is rebuilt only through CreatePlayGuide.
        m_playGuide = null;
        
        gameObject.AddComponent<MiscGUITips>();
        gameObject.AddComponent<DropProcessManager>();

        m_activityPopupBtns = gameObject.AddComponent<ActivityPopupBtnList_mono>();
        
        // The ranking button is created first so that the GameObject.Find on the next line can
        // locate it under the same RANKING name.
        createRankingBtn();
        obj = GameObject.Find(RANKING);
        setButtonBehaviour(obj, onBtnRankingClick);
        creatRankingWindow();

        // The quick-collect window is a component on this object rather than its own panel.
        m_quickColWindow = gameObject.AddComponent<QuickCollectingBehaviour_mono>();
		createActivityWindow ();
        createColloctFlowerWindow();
        gameObject.AddComponent<GameTips>();
		createLotteryTicketWindow ();
        createWeiboShareWindow();
		createQuikeLvUpWindow();
        createSelectedHeadWindow();
	}

    /// <summary>
    /// Builds the ranking image button on the top panel with three state sprites. Nothing is
    /// created if s_topPanel was not found.
    /// </summary>
    private void createRankingBtn()
    {
        if (null != NGUIPanelObjects.s_topPanel)
        {
            UIAtlas rankingtempAtlas = SpriteAtlasManager.instance.getAtlas(203);
            if (null == rankingtempAtlas)
            {
                // The error is only logged; the button is still created, with a null atlas.
                Debug.LogError("rankingtempAtlas is NULL");
            }
            NGUIComponentFactory.createImageButton(NGUIPanelObjects.s_topPanel, RANKING, rankingtempAtlas, "Button1", "Button2", "Button3",
                   Vector3.one, new Vector3(440f, -120f, 26), null, null, true);
        }
    }

    public FundationUIBehaviour fundationUI
    {
        get {
            return m_fundationUI;
        }
    }

    public PlayGuideHint playGuide
    {
        get
        {
            return m_playGuide;
        }
    }

    /// <summary>
    /// The popup is created once, and the message is either shown now or queued by
    /// GameMessagePopup. The popup is added to the AUIStage on every call.
    /// </summary>
    public void showMessage(string message)
    {
        if(m_message == null)
        {
            m_message = new GameMessagePopup();
        }

        m_message.AddMessage(message);
        AUIStage.instance.addChild(m_message);
    }
    
    /// <summary>
    /// Each call creates a new "playGuide" panel under s_gameInfoPanel and replaces the stored
    /// reference. It does not check for an existing one.
    /// </summary>
    public void CreatePlayGuide()
    {        
        GameObject wnd = NGUIComponentFactory.createPanel(GameKernalObjects.s_gameInfoPanel, "playGuide", Vector3.zero, true);

        m_playGuide = wnd.AddComponent<PlayGuideHint>();
    }

    public void CreatePullparDropShowWindow()
    {
        // Calls after the first do nothing, so only one drop-show panel exists.
        if(m_pullarShow != null) {
            return;
        }

        GameObject wnd = NGUIComponentFactory.createPanel(GameKernalObjects.s_mainGamePanel, "pullparDropWindow", Vector3.zero, true);

        m_pullarShow = wnd.AddComponent<PullarDropItemsShow_mono>();
    }
    
    /// <summary>
    /// The main game panel is hidden by moving it to z = 1000 rather than deactivating it. Its
    /// anchors stay disabled while it is hidden.
    /// </summary>
    public void SetMainGamePanelVisibility(bool visible)
    {
        if(m_anchorArray == null) {
            m_anchorArray = GameKernalObjects.s_mainGamePanel.GetComponentsInChildren<UIAnchor>();
        }

        // Anchors are switched off before the move so they do not reposition the panel. They are
        // turned back on only after it returns to the origin.
        UnityUtils.SetAnchorArrayEnable(m_anchorArray, false);

        if(visible) {
            GameKernalObjects.s_mainGamePanel.transform.localPosition = new Vector3(0, 0, 0);
            UnityUtils.SetAnchorArrayEnable(m_anchorArray, true);

        } else {
            GameKernalObjects.s_mainGamePanel.transform.localPosition = new Vector3(0, 0, 1000);
        }
    }

    /// <summary>
    /// Drives NoticeManager once per frame from this MonoBehaviour.
    /// </summary>
    void Update() {
        NoticeManager.instance.Update();
    }
	/// <summary>
	/// Draws debug buttons in a fixed column at x = 850, every 40 pixels. Nothing is drawn unless
	/// Com.GUI_VISUAL is true.
	/// </summary>
	void OnGUI() {

        if(!Com.GUI_VISUAL) {
            return;
        }

        // The buttons form an else-if chain, so at most one action runs per OnGUI call, and
        // buttons after a clicked one are skipped for that pass.
        if( GUI.Button( new Rect(850, 30, 150, 25), "Debug Window" ) ) {
            GetComponent<DebugWindow_mono>().toggle();
        }
        else if( GUI.Button( new Rect(850, 70, 150, 25), "Present Center" ) ) {
            m_bagView.showPresentCenter();
        }
        else if( GUI.Button( new Rect(850, 110, 150, 25), "Push All Coins" ) ) {
            GameObject.Find( "pusherStrike" ).GetComponent<PusherStrikeBehaviour_mono>().AddClearPushCmd();
            Debug.Log( "start:" + Time.time );
        }
        else if( GUI.Button( new Rect(850, 150, 150, 25), "Move Side Barrier" ) ) {
            GameObject.Find( "pusherSideBarrierDynamic" ).GetComponent<SideBarrierBehaviour_mono>().startMove( 10f );
        }
        else if( GUI.Button( new Rect(850, 190, 150, 25), "Clear Coins" ) ) {
            PlayerInfo player = GameStatics.instance.getLocalPlayer();
            if(player != null) {
                // Fires local shots until the player can no longer shoot. It does nothing if there
                // is no local player.
                while(player.canShoot()) {
                    player.localShot();
                }
            }
        }
		else if( GUI.Button( new Rect(850, 230, 150, 25), "Toggle Lights" ) ) {
            // The flag flips even when no lights were cached, so it can drift from the real light
            // state.
            m_lightOn = !m_lightOn;

            if(m_lights == null) {
                return;
            }

            for(int i = 0; i < m_lights.Length; ++i) {
                m_lights[i].gameObject.SetActive( m_lightOn );
            }
        }
		else if( GUI.Button( new Rect(850, 270, 150, 25), "Toggle Coin Chart" ) ) {
			GameObject obj = GameObject.Find("mainCamera");

			DEBUG_CoinConsumption chart = obj.GetComponent<DEBUG_CoinConsumption>();

			if(chart != null) {
				chart.enabled = !chart.enabled;
			}

		}
		else if( GUI.Button( new Rect(850, 310, 150, 25), "Other test" ) ) {
            if (null == ani)
            {
                ani = new ItemGetAnimation();
            }

            // subType, nNum and clientItemId are parallel tables of seven entries each, all
            // indexed by m_index.
            DropItemSubType[] subType = {
                DropItemSubType.DropItemSubType_ClientItem,
                DropItemSubType.DropItemSubType_Crystal,
                DropItemSubType.DropItemSubType_ClientItem,
                DropItemSubType.DropItemSubType_GoldCoin,
                DropItemSubType.DropItemSubType_GameCoins,
                DropItemSubType.DropItemSubType_GameCoins,
                DropItemSubType.DropItemSubType_ClientItem,
            };
            int[] nNum = { 1, 1000, 1, 100000, 1000, 4000, 1 };
            uint[] clientItemId = { 500010, 0, 500025, 0, 0, 0, 500004 };
            // Worked example: with m_index at 6, (6 + 1) % 7 gives 0, which plays a ClientItem
            // with count 1 and clientItemId 500010. The next click gives 1, a Crystal with count
            // 1000.
            m_index = (m_index + 1 ) % nNum.Length;
            DropItem dropItem = new DropItem(DropItemSource.DropItemSource_Monster, subType[m_index], 0, (uint)nNum[m_index], true);
            // The client item id is zero for the non-ClientItem entries.
            dropItem.clientItemId = clientItemId[m_index];
            ani.Play(dropItem);
        }

    }

    /*methods of creating GUI components*/
    private void createBuyBulletWindow()
    {
        // Window creators like this one add a named child panel under the main game panel and keep
        // the attached behaviour in a field.
        GameObject wnd = NGUIComponentFactory.createPanel(GameKernalObjects.s_mainGamePanel, "BuyBulletWindow", Vector3.zero, true);
        m_buyBulletWindow = wnd.AddComponent<BuyBulletWindowBehaviour_mono>();
    }
    private void createBalanceWindow()
    {
        GameObject wnd = NGUIComponentFactory.createPanel(GameKernalObjects.s_mainGamePanel, "BalanceWindow", Vector3.zero, true);
        m_balanceWindow = wnd.AddComponent<BalanceWindowBehaviour_mono>();
    }

    private void createCornucopiaWindow() {
        GameObject wnd = NGUIComponentFactory.createPanel(GameKernalObjects.s_mainGamePanel, "CornucopiaWindow", Vector3.zero, true);
        m_cornucopiaView = wnd.AddComponent<CornucopiaView>();
    }
    private void createFundationUI()
    {
        GameObject wnd = NGUIComponentFactory.createPanel(GameKernalObjects.s_mainGamePanel, "FundationUI", Vector3.zero, true);
        m_fundationUI = wnd.AddComponent<FundationUIBehaviour>();
        
    }

    private void createChatModule()
    {
        GameObject window = NGUIComponentFactory.createPanel(GameKernalObjects.s_mainGamePanel, "ChatModule", Vector3.zero, true);
        m_chatModule = window.AddComponent<ChatModule>();
    }

    private void createBagViewWindow()
    {
        // The bag view has no panel of its own; it is a component on this manager's GameObject.
        m_bagView = this.gameObject.AddComponent<BagViewBehaviour>();
    }

    private void createOptionsWindow()
    {
        GameObject window = NGUIComponentFactory.createPanel(GameKernalObjects.s_mainGamePanel, "OptionsWindow", Vector3.zero, true);
        OptionsSetting_mono opts = window.AddComponent<OptionsSetting_mono>();
    }

    private void createHelpWindow()
    {
        GameObject window = NGUIComponentFactory.createPanel(GameKernalObjects.s_mainGamePanel, "HelpWindow", Vector3.zero, true);
        HelpWindow_mono win = window.AddComponent<HelpWindow_mono>();
    }
    private void creatRankingWindow()
    {
        // The ranking window is parented to the object named "pfMainPanel(Clone)", and its local
        // position is reset to zero afterwards.
        m_rankingButtonWindow = NGUIComponentFactory.createPanel(GameObject.Find("pfMainPanel(Clone)"), "RankingFunction", Vector3.zero).AddComponent<RankingWindowBehaviour_mono>();
        m_rankingButtonWindow.transform.localPosition = Vector3.zero;
        
    }
    
	/// <summary>
	/// Adds a ButtonBaseBehaviour_mono to the button and stores the handler in its clickHander. A
	/// null object only logs an error, so a missing button leaves no handler.
	/// </summary>
	private void setButtonBehaviour(GameObject obj, guiMouseClick func)
	{
		if(obj != null)
		{
			ButtonBaseBehaviour_mono bb = obj.AddComponent<ButtonBaseBehaviour_mono>();
			Com.Assert(bb != null, "beh == null");
			bb.clickHander = func;
		}
		else
		{
			Debug.LogError("SetButtonBehaviour error.");
		}
	}
	
	/// <summary>
	/// The tips path is taken only when there is a local player with bullets left and the buy-coin
	/// tips flag is set. Every other case, including a null player or zero bullets, calls
	/// toggleWindow(1000).
	/// </summary>
	private void onBtnBuyCoinClick(GameObject target)
	{
		PlayerInfo player = GameStatics.instance.getLocalPlayer();
		if(player != null && player.bulletLeft > 0)
		{
            if (TipsConfig.instance.mBuyCoinNoTips)
            {
                MiscGUITips.instance.ShowBuyCoinTips();
            }
            else                
            {                
                toggleWindow(1000);
            }
		}
		else
		{
            toggleWindow(1000);
		}
	}

	/// <summary>
	/// Toggles the quick level-up window. It relies on createQuikeLvUpWindow having run in
	/// initialize, and it opens the window with showView(2).
	/// </summary>
	private void onRechargeClick(GameObject target)
	{
        if (m_quickLevelUpWindow.isHide())
        {
            m_quickLevelUpWindow.showView(2);
        }
        else
        {
            m_quickLevelUpWindow.hide();
        }
	}

	private void onBtnBackPackClick(GameObject target)
	{
        
	}

	private void onBtnComposeClick(GameObject target)
	{
        toggleWindow(1002);
	}

	/// <summary>
	/// Does nothing in standalone mode. Otherwise it advances the balance request: BalNone sends a
	/// request, BalFinished closes the result, and BalRequest ignores the click while waiting.
	/// </summary>
	public void onBtnBalanceClick(GameObject target)
	{
        if (Com.isStandaloneEnabled)
            return;

        // Balancing is allowed only when the pullpar's current drop is none of the six special
        // drop types listed and the special energy state is CHARGING. Any other state shows a tip
        // instead.
        if( GameKernalObjects.s_pullpar.GetCurDropItem() != DropItemSubType.DropItemSubType_DoubleAttack_5
          && GameKernalObjects.s_pullpar.GetCurDropItem() != DropItemSubType.DropItemSubType_DoubleAttack_10
          && GameKernalObjects.s_pullpar.GetCurDropItem() != DropItemSubType.DropItemSubType_AutoAttack_10
          && GameKernalObjects.s_pullpar.GetCurDropItem() != DropItemSubType.DropItemSubType_AutoAttack_30
          && GameKernalObjects.s_pullpar.GetCurDropItem() != DropItemSubType.DropItemSubType_SuperCannon
            && GameKernalObjects.s_pullpar.GetCurDropItem() != DropItemSubType.DropItemSubType_Jackpot
            && SpecialEnergyManager.instance.GetCurState() == SpecialEnergyManager.State.CHARGING)
        {
            if (BalanceWindowBehaviour_mono.BalanceState == Balance_E.BalNone)
            {
                GameObject bulletContainer = GameObject.Find("bulletContainer");
                Com.Assert(bulletContainer != null, "bulletContainer == null");
                // Bullets are frozen by making the container's rigid bodies kinematic, and
                // PAUSE_STRIKE is set, before the request goes out. This keeps the play field
                // static while the balance is pending.
                UnityUtils.SetRigidBodyIsKinematic(bulletContainer, true);

                Com.PAUSE_STRIKE = true;

                IPCPackageWritter writer = new IPCPackageWritter(100, 1067);
                GameKernalObjects.remoteConnection.sendRemotePackage(writer);
                GameKernalObjects.s_pullpar.PausePullpar();

                // Marking the request as pending makes further clicks fall through both branches
                // until another part of the code changes BalanceState.
                BalanceWindowBehaviour_mono.BalanceState = Balance_E.BalRequest;
            }
            else if (BalanceWindowBehaviour_mono.BalanceState == Balance_E.BalFinished)
            {
                // A finished balance is dismissed here, and the state returns to BalNone so the
                // next click can start a new request.
                m_balanceWindow.hide();
                BalanceWindowBehaviour_mono.BalanceState = Balance_E.BalNone;
            }
        }
        else
        {
            // Reached when a special drop or energy state blocks balancing. The player sees a tip
            // and a warning is logged.
            MiscGUITips.instance.ShowSpecialAttackTips();
            Debug.LogWarning("current state can not balance!");
        }
	}

	/// <summary>
	/// Opens a fixed web page in the system browser instead of an in-game window.
	/// </summary>
	private void onBtnRankingsClick(GameObject target)
	{
        Application.OpenURL( "http://www.valmevio.com/newreg/gold/" );
	}

	/// <summary>
	/// Chat is toggled directly on the module, not through toggleWindow.
	/// </summary>
	private void onBtnChatClick(GameObject target)
	{
        m_chatModule.toggle();
	}

	private void onBtnSettingClick(GameObject target)
	{
		toggleWindow(1004);
	}

	private void onBtnHelpClick(GameObject target)
	{
        toggleWindow(1006);
    }

    private void onBtnRankingClick(GameObject target)
    {
        toggleWindow(1008);
    }

    private void createActivityWindow()
    {
		// The activity window sits at a fixed offset inside the right panel cached in initialize.
		m_activityWindow = NGUIComponentFactory.createPanel(NGUIPanelObjects.s_rightPanel,"activityWindow", new Vector3(469.6052f, -146.9199f, 0f),false).AddComponent<ActivityWindowBehaviour_mono>();
    }

    private void createLotteryTicketWindow ()
	{
		GameObject tempTarget = GameObject.Find ("pfMainPanel(Clone)");
		// Without the main panel clone, the method logs an error and creates nothing.
		if(null ==tempTarget)
		{
			Debug.LogError("Eorror: pfMainPanel(Clone) is not Find!---TL");
			return;
		}
		// The window is created only once; later calls return early.
		if(null != m_LotteryTicketWindow)
		{
			return;
		}
		m_LotteryTicketWindow = NGUIComponentFactory.createPanel (tempTarget, "lotteryTicketFunction", new Vector3(0,0,0), false).AddComponent<LotteryTicketBehaviour_mono> ();
	}
    
	private void createSelectedHeadWindow()
	{
        // The existing-window check runs before the parent lookup, so repeated calls only log.
        if (null != m_SelectedHeadWindow)
		{
			Debug.Log("Log : m_SelectedHeadWindow != null  , log 180 --TL");
			return;
		}
		GameObject tempTarget = GameObject.Find ("pfMainPanel(Clone)");
		Debug.Log("Log : m_SelectedHeadWindow : AddComponent<SelectedHeadBehaviour_mono> , log 196 --TL");
        m_SelectedHeadWindow = NGUIComponentFactory.createPanel(tempTarget, "SelectedHeadWindow",new Vector3(0, 0,  0), false).AddComponent<SelectedHeadBehaviour_mono>();
    }
	/// <summary>
	/// The first call builds the sign-in window under the main panel clone, and later calls only
	/// call Show on it. A missing parent logs an empty error and returns.
	/// </summary>
	public void CreateSignInWindow()
	{ 
		GameObject tempTarget = GameObject.Find ("pfMainPanel(Clone)");
		if( null == tempTarget)
		{
			Debug.LogError("");
			return ;
		}

        if (m_SignInWindow == null)
        {
            m_SignInWindow = NGUIComponentFactory.createPanel(tempTarget, "HitFoxAndSignInWindow", new Vector3(0, 0, 0), false).AddComponent<HitFoxAndSignin_mono>();
        }
        else
        {            
            m_SignInWindow.Show();
        }
    }
    private void createColloctFlowerWindow()
    {
        // Parented to the center panel that initialize cached.
        m_colloctFlowerWindow = NGUIComponentFactory.createPanel(NGUIPanelObjects.s_centerPanel, "colloctFlowerWindow", new Vector3(0, 0, 0), false).AddComponent<ColloctFlower_mono>();
    }

    private void createWeiboShareWindow()
    {
        GameObject tempTarget = GameObject.Find("pfMainPanel(Clone)");
        m_weiboShareWindow = NGUIComponentFactory.createPanel(tempTarget, "weiboShareWindow", Vector3.zero, false).AddComponent<WeiboShare_mono>();
        Weibo weibo = Weibo.instance;
    }

	private void createQuikeLvUpWindow()
	{
        // Parented to the center panel. onRechargeClick depends on this field being set.
        m_quickLevelUpWindow = NGUIComponentFactory.createPanel(NGUIPanelObjects.s_centerPanel, "quickLevelUpWindow", new Vector3(0, 0, 0), false).AddComponent<QuickLevelUp_mono>();

    }

    /// <summary>
    /// Tells the base class which message box type to use.
    /// </summary>
    protected override Type nguiMessageBoxType {
        get {
            return typeof(NGUIMessageBoxImpl_mono);
        }
    }
    
}

/// <summary>
/// Stage display object that shows queued text messages one at a time in a yellow, bold, centred
/// label as wide as the screen.
/// </summary>
public class GameMessagePopup : AUIDisplayObjectContainer {
    /// <summary>
    /// Idle means no label is shown. Stay holds a message fully visible, and Fading moves and fades
    /// it before the next message is taken.
    /// </summary>
    enum State {
        State_Idle,
        State_Message_Stay,
        State_Message_Fading,
    }

    private AUILabel                m_label;

    /// <summary>
    /// Holds messages that arrive while one is already being shown. Each entry is a
    /// MessageRquestCommand.
    /// </summary>
    private RequestQueue            m_messageQueue;
    private State                   m_state;

    private AUITweener              m_stayTweener;
    private AUITweener              m_fadingTweener;

    /// <summary>
    /// A message stays visible for 1.5 s, then fades over 1 s, so each message takes 2.5 s before
    /// the next starts.
    /// </summary>
    private float                   m_messageStayDuration = 1.5f;
    private float                   m_messageFadingDuration = 1f;

    /// <summary>
    /// While fading, the label's y moves from 200 to 150.
    /// </summary>
    private float                   m_messageStayY = 200;
    private float                   m_messageFadingY = 150;

    /// <summary>
    /// The tweeners are created once and reused for every message, and their callbacks drive the
    /// state changes.
    /// </summary>
    public GameMessagePopup()
    {
        m_label = new AUILabel();
        m_label.textColor = Color.yellow;
        m_label.outlineColor = Color.black;
        m_label.width = Screen.width;
        m_label.height = 60;
        m_label.alignment = TextAnchor.MiddleCenter;
        m_label.textClipping = TextClipping.Overflow;
        m_label.font = GameKernalObjects.dynamicTextStyle.font;
        m_label.fontStyle = FontStyle.Bold;
        m_label.fontSize = 14;
            
        m_messageQueue = new RequestQueue();
        m_state = State.State_Idle;

        m_stayTweener = new AUITweener( m_messageStayDuration );
        m_stayTweener.onFinished += new AUITweener.OnFinished( _OnStayFinished );

        m_fadingTweener = new AUITweener( m_messageFadingDuration );
        m_fadingTweener.onFinished += new AUITweener.OnFinished( _OnFadingFinished );
        m_fadingTweener.onProgress += new AUITweener.OnProgress( _OnFadingProgress );

        // The stage is not available yet here, so the screen-size listener is registered only once
        // event 102 fires.
        addEventListener( 102, _AddedToStage );
    }
        
    /// <summary>
    /// Shows the message at once only when idle; otherwise it is queued, and duplicates are queued
    /// as separate entries.
    /// </summary>
    public void AddMessage(string message)
    {
        if(m_state == State.State_Idle) {
            _ShowMessage( message );

        } else {
            m_messageQueue.addRequest( new MessageRquestCommand( this, message ) );
        }
    }
        
    /// <summary>
    /// Resets position and alpha before showing, because the previous fade left the label at y 150
    /// with alpha 0.
    /// </summary>
    private void _ShowMessage(string message)
    {
        m_label.y = m_messageStayY;
        m_label.alpha = 1.0f;

        m_label.text = message;
        
        addChild( m_label );
        
        m_state = State.State_Message_Stay;
        m_stayTweener.StartTween();
    }
        
    /// <summary>
    /// When the hold time ends, the fade starts.
    /// </summary>
    private void _OnStayFinished(AUITweener tweener)
    {
        m_state = State.State_Message_Fading;
        m_fadingTweener.StartTween();
    }

    /// <summary>
    /// Both values use the same quadratic-accelerate lerp. At factor 0 the label is at y 200 with
    /// alpha 1, and at factor 1 it is at y 150 with alpha 0.
    /// </summary>
    private void _OnFadingProgress(float factor)
    {
        m_label.y = MathUtils.QuadraticAccelerateLerp( m_messageStayY, m_messageFadingY, factor );
        m_label.alpha = MathUtils.QuadraticAccelerateLerp( 1.0f, 0.0f, factor );
    }

    private void _OnFadingFinished(AUITweener tweener)
    {
        // The state returns to Idle before the queue is pumped. The replayed AddMessage then shows
        // the next message instead of queueing it again.
        m_state = State.State_Idle;

        removeChild( m_label );
        
        m_messageQueue.doNextRequest();
    }

    /// <summary>
    /// Once the popup is on the stage, it listens there for event 101 and resizes the label.
    /// </summary>
    private void _AddedToStage(AUIEvent auiEvent)
    {
        stage.addEventListener( 101, _ScreenSizeChanged );
    }

    private void _ScreenSizeChanged(AUIEvent auiEvent) {
        // Keeps the label as wide as the screen after a size change.
        m_label.width = Screen.width;
    }

    /// <summary>
    /// Queue entry that replays one message through the popup's AddMessage when the queue reaches
    /// it.
    /// </summary>
    private class MessageRquestCommand : IRequestCommand {
        private GameMessagePopup    m_popup;
        private string              m_message;

        public MessageRquestCommand(GameMessagePopup popup, string message) {
            m_popup = popup;
            m_message = message;
        }

        /// <summary>
        /// This runs while the popup is already Idle, so the message is shown straight away.
        /// </summary>
        public void exec() {
            m_popup.AddMessage( m_message );
        }
    }
}
