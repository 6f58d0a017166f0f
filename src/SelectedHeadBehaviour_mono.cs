/*
 * Runs a camp-choice window for an activity and counts kills of the chosen animal. Awake registers
 * onMonsterDied with ZombieRoulette and loads three atlases. Update waits until VsToggle is set,
 * game init has finished, and neither m_pullarShow nor playGuide is present, then calls
 * showSelectedHeadWnd once. With no stored choice (SelectedHeadID 0), the panel slides in, then
 * the panda button, the horse button, a VS animation and a thunder animation appear in turn
 * through tween callbacks. Confirming a head sends its id over the remote connection, stores it in
 * GameStatics and hides the window.
 */
using UnityEngine;

public class SelectedHeadBehaviour_mono : WindowBaseBehaviour_mono
{
    /// <summary>
    /// The choice panel is hidden, not destroyed, while the confirm panel is shown, so the back
    /// buttons can show it again.
    /// </summary>
    private GameObject m_selectedHeadPanel = null;
    /// <summary>
    /// The confirm panel is rebuilt on every head click, and the previous one is destroyed first.
    /// </summary>
    private GameObject m_ensureHeadPanel = null;

    /// <summary>
    /// Both buttons are kept so onVsAniScaleFinshed can enable their colliders at the end of the
    /// intro.
    /// </summary>
    private GameObject m_btnPanda = null;
    private GameObject m_btnHorse = null;

    private UIAtlas m_selectedheadAtlas = null;
    private UIAtlas m_thunderAniAtlas = null;
    private UIAtlas m_vsAniAtlas = null;

    /// <summary>
    /// Written through VsToggle; it is one of the gates Update checks before showing the window.
    /// </summary>
    private bool m_VsToggle = false;
    /// <summary>
    /// Latch set by Update so showSelectedHeadWnd runs at most once per component.
    /// </summary>
    private bool m_theOnOff = false;

    /// <summary>
    /// Counts a kill only when typeId equals the stored SelectedHeadID, then pushes the new total
    /// to the activity buttons if they exist.
    /// </summary>
    public void onMonsterDied(int typeId)
    {
        if (typeId == GameStatics.instance.SelectedHeadID)
        {
            GameStatics.instance.Killnum++;

            //UI change
            if (null != GameKernalObjects.s_guiImplMgr.m_activityPopupBtns)
            {
                GameKernalObjects.s_guiImplMgr.m_activityPopupBtns.setKillAnimalNums(GameStatics.instance.Killnum);
            }
        }
    }

    /// <summary>
    /// ZombieRoulette.onMonsterDied is assigned rather than added to, so it replaces any handler
    /// set earlier.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        //----------depth sort-----------------
        gameObject.GetComponent<UIAnchor>().depthOffset = -0.25f;

        ZombieRoulette.onMonsterDied = onMonsterDied;

        // Atlases are fetched by id; below, the first serves the panel art, the second the thunder
        // animation and the third the VS animation.
        m_selectedheadAtlas = SpriteAtlasManager.instance.getAtlas(231);
        m_thunderAniAtlas = SpriteAtlasManager.instance.getAtlas(232);
        m_vsAniAtlas = SpriteAtlasManager.instance.getAtlas(233); 

        m_selectedHeadPanel = null;
        m_ensureHeadPanel = null;

        m_btnHorse = null;
        m_btnPanda = null;

        m_VsToggle = false;
        m_theOnOff = false;

    }

    void Start()
    {
        // When the handsel game starts, onDisposeHandselGame hides an open choice window.
        LoadHandselGame.onStartHandselGame += onDisposeHandselGame;
    }

    void Update()
    {
        // Checked every frame until all conditions hold; m_theOnOff then stops further checks.
        if (!m_theOnOff && GameStatics.instance.gameInitFinsh && m_VsToggle && ( null == GameKernalObjects.s_guiImplMgr.m_pullarShow) && ( null == GameKernalObjects.s_guiImplMgr.playGuide))
        {
            m_theOnOff = true;

            //TASK window
            showSelectedHeadWnd();
        }
    }

    private void showSelectedHeadWnd()
    {
        // 0 means no camp chosen yet; 16 and 18 are the two ids the confirm buttons store. Any
        // other value logs an error and shows nothing.
        if (0 == GameStatics.instance.SelectedHeadID) // head chioce panel
        {
            // 2031 is the same id windowID returns, so this toggles this window; the panel itself
            // is built in windowResLoadComplete.
            GameKernalObjects.s_guiImplMgr.toggleWindow(2031);

            print("Log : show Selected Head Wnd , Log 215 --TL");
        }
        else if (16 == GameStatics.instance.SelectedHeadID || 18 == GameStatics.instance.SelectedHeadID) //直接进入某个动物活动
        {
            //直接创建某个动物活动入口
            GameKernalObjects.s_guiImplMgr.m_activityPopupBtns.creatAnimalVSEnter(GameStatics.instance.SelectedHeadID);

            //礼盒数字上加上已经击败的数目
            GameKernalObjects.s_guiImplMgr.m_activityPopupBtns.setKillAnimalNums(GameStatics.instance.Killnum);

            print("Log : show Selected Head ,Head id = " + GameStatics.instance.SelectedHeadID + " , Log 216 --TL");
        }
        else
        {
            Debug.LogError("Eorror : invalid ID , Eorror 257 --TL");
            return;
        }
    }

    /// <summary>
    /// Destroys the whole window object, not just its panels.
    /// </summary>
    public void destroySelectedHeadWindow()
    {
        GameObject.Destroy(gameObject);
    }

    protected override int windowID
    {
        get { return 2031 ; }
    }

    /// <summary>
    /// Builds the choice panel only while no head is stored; otherwise the window loads with
    /// nothing built.
    /// </summary>
    protected override void windowResLoadComplete()
    {
        base.windowResLoadComplete();

        if (0 == GameStatics.instance.SelectedHeadID)
        {
            headSelected();
        }
    }

    /// <summary>
    /// The panel starts 700 units up and tweens down to 0 after a 0.5 s delay, over 0.5 s.
    /// createHeadButtonGroup runs only when it arrives, so the head buttons animate after the
    /// slide.
    /// </summary>
    void headSelected()
    {
        //init something
        m_selectedHeadPanel = NGUIComponentFactory.createPanel(gameObject, "SelectedHeadPanel(panel)", new Vector3(0f, 700f, 0f), false);

        //create background
        createBackground();
        //create button group
        createButtonGroup();
        //创建动物活动信息
        createActivityInfo();

        //once panel pmc
        TweenPosition posTween = m_selectedHeadPanel.AddComponent<TweenPosition>();
        posTween.from = new Vector3(0f, 700f, 0f);
        posTween.to = new Vector3(0f, 0f, 0f);
        posTween.delay = 0.5f;
        posTween.duration = 0.5f;
        posTween.Play(true);
        posTween.onFinished = (tween) =>
        {
            createHeadButtonGroup();

            return;
        };
    }

    private void createBackground()
    {
        NGUIComponentFactory.createSprite<UISlicedSprite>(m_selectedHeadPanel ,"background" ,m_selectedheadAtlas,"headpanel"
                                                                                ,new Vector3(544f ,513f,1f) ,new Vector3(0f,0f,0f)
                                                                                ,UIWidget.Pivot.Center,true);
    }

    private void createButtonGroup()
    {
        //close button
        GameObject closeBtn = NGUIComponentFactory.createButton(m_selectedHeadPanel ,"btnClose" ,m_selectedheadAtlas,"btnClose"
                                                                                                  ,new Vector3(26f,28f,1f)  ,new Vector3(257f,240f,-0.5f)  ,true);
        // Closing without a choice hides the window and creates the activity entry with id 0.
        ButtonBaseBehaviour_mono close = closeBtn.AddComponent<ButtonBaseBehaviour_mono>();
        close.clickHander = (GameObject target) =>
        {
            hide();    //close this panel

            //create animalVs_enterBtn
            GameKernalObjects.s_guiImplMgr.m_activityPopupBtns.creatAnimalVSEnter(0);
        }; 

        //detial button
        GameObject detiaBtn = NGUIComponentFactory.createImageButton(m_selectedHeadPanel ,"detialbutton" ,m_selectedheadAtlas ,"detialbutton2"
                                                                                                                                                   ,"detialbutton1","detialbutton3"
                                                                                                                                                   ,new Vector3(141f,45f,1f),new Vector3(0f,-233f,-0.5f),null,null,true);
        ButtonBaseBehaviour_mono detial = detiaBtn.AddComponent<ButtonBaseBehaviour_mono>();
        // Opens the activity's web page in the browser.
        detial.clickHander = (GameObject target) =>
        {
            Application.OpenURL("http://www.game-portal.example/activities/CoinPusher/ForestTest/");

        }; 

    }

    //动物活动信息
    private void createActivityInfo()
    {
        //写字
        UILabel text = NGUIComponentFactory.createLabel(m_selectedHeadPanel, "writinglabel", GlobalFont.font, new Vector3(0f, -180f, -0.5f), 0, UIWidget.Pivot.Bottom, 18, 4294967040u, UILabel.Effect.None, 4282927176u, true)
                                                                            .GetComponent<UILabel>();
        text.text = "活动时间 : 第一局:5月29日-6月9日 第二局:6月10日-6月19日 第三局:6月20日-6月30日";

        text = NGUIComponentFactory.createLabel(m_selectedHeadPanel, "writinglabel", GlobalFont.font, new Vector3(0f, -204f, -0.5f), 0, UIWidget.Pivot.Bottom, 18, 4294967040u, UILabel.Effect.None, 4282927176u, true)
                                                                            .GetComponent<UILabel>();
        text.text = "选择一个阵营,开始参加活动.获胜的一方在正常奖励的基础上,另有额外大奖";
    }

    //fanal root button
    private void createHeadButtonGroup()
    {
        //btn panda
        m_btnPanda = NGUIComponentFactory.createImageButton(m_selectedHeadPanel ,"btnPanda" ,m_selectedheadAtlas,"pandabutton2"
                                                                                                ,"pandabutton1"  ,"pandabutton3"
                                                                                                ,new Vector3(271f, 339f, 1f)  ,new Vector3(-134f, 14f, -0.5f)  ,null, null, true);

        // Colliders stay off so the head buttons cannot be clicked during the intro;
        // onVsAniScaleFinshed turns both back on.
        m_btnPanda.GetComponent<BoxCollider>().enabled = false ; //为了scale动画完事

        ButtonBaseBehaviour_mono panda = m_btnPanda.AddComponent<ButtonBaseBehaviour_mono>();
        panda.clickHander = (GameObject target) =>
        {
            // The panda button always asks to confirm head id 16.
            ensureSelectHead(16);

        };

        // Spins three full turns (1080 degrees) about Y while the scale tween shrinks it from 2 to
        // 1, both over 0.5 s; the spin's finish callback creates the horse button.
        TweenEulerAngles TwrPanda = m_btnPanda.AddComponent<TweenEulerAngles>();
        TwrPanda.from = new Vector3(0f, 0f, 0f);
        TwrPanda.to = new Vector3(0f, 1080f, 0f);
        TwrPanda.duration = 0.5f;
        TwrPanda.onFinished = onPandaEulerAnglesFinshed;
        TwrPanda.Play(true);

        TweenScale TsPanda = m_btnPanda.AddComponent<TweenScale>();
        TsPanda.from = new Vector3(2f, 2f, 2f);
        TsPanda.to = new Vector3(1f, 1f, 1f);
        TsPanda.duration = 0.5f;
        TsPanda.Play(true);


    }

    /// <summary>
    /// The horse button mirrors the panda at x = 134 and confirms id 18; its spin chains on to the
    /// VS animation.
    /// </summary>
    private void onPandaEulerAnglesFinshed(UITweener tween)
    {
        /*******动画演示*********/
        //bnHorse
        m_btnHorse = NGUIComponentFactory.createImageButton(m_selectedHeadPanel, "btnHorse", m_selectedheadAtlas, "horsebutton2"
                                                                                              , "horsebutton1", "horsebutton3"
                                                                                              , new Vector3(271f, 339f, 1f), new Vector3(134f, 14f, -0.5f), null, null, true);
        m_btnHorse.GetComponent<BoxCollider>().enabled = false; //为了scale动画完事
        ButtonBaseBehaviour_mono horse = m_btnHorse.AddComponent<ButtonBaseBehaviour_mono>();
        horse.clickHander = (GameObject target) =>
        {
            ensureSelectHead(18);
        };
        TweenEulerAngles TweHorse = m_btnHorse.AddComponent<TweenEulerAngles>();
        TweHorse.from = new Vector3(0f, 0f, 0f);
        TweHorse.to = new Vector3(0f, 1080f, 0f);
        TweHorse.duration = 0.5f;
        TweHorse.onFinishedAndDisabled = onHorseEulerAnglesFinshed;
        TweHorse.Play(true);

        TweenScale TsHorse = m_btnHorse.AddComponent<TweenScale>();
        TsHorse.from = new Vector3(2f, 2f, 2f);
        TsHorse.to = new Vector3(1f, 1f, 1f);
        TsHorse.duration = 0.5f;
        TsHorse.Play(true);

    }

    private void onHorseEulerAnglesFinshed(UITweener tween)
    {
        // The VS animation is made at 200 x 207, then scaled from four times that size (800 x 828)
        // down to it in 0.3 s.
        GameObject vs = NGUIComponentFactory.createSpriteAni(m_selectedHeadPanel, "Vs01"
                                                                                , new Vector3(200f, 207f, 1f), new Vector3(0f, -50f, -1.5f), m_vsAniAtlas, 9, true, UIWidget.Pivot.Center, true, UISpriteAnimation.AniMode.Sequence);
        TweenScale vsScale =  vs.AddComponent<TweenScale>();
        vsScale.from = new Vector3(800f, 828f, 1f);
        vsScale.to = new Vector3(200f, 207f, 1f);
        vsScale.duration = 0.3f;
        vsScale.Play(true);
        vsScale.onFinishedAndDisabled = onVsAniScaleFinshed;

    }


    /// <summary>
    /// Last step of the intro, so both head buttons exist by now and can be made clickable.
    /// </summary>
    private void onVsAniScaleFinshed(UITweener tween)
    {
        NGUIComponentFactory.createSpriteAni(m_selectedHeadPanel ,"thunder01"
                                                                ,new Vector3(430f,371f,1f) ,new Vector3(0f,0f,-1f) ,m_thunderAniAtlas ,3 ,false,UIWidget.Pivot.Center ,true ,UISpriteAnimation.AniMode.Sequence);

        m_btnPanda.GetComponent<BoxCollider>().enabled = true;
        m_btnHorse.GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// Hides the choice panel and builds a fresh confirm panel for the clicked head. Only 16 and 18
    /// get buttons; any other id logs an error and leaves the panel with just its background.
    /// </summary>
    private void ensureSelectHead(int headID)
    {
        m_selectedHeadPanel.SetActive(false);

        //还没有设置成功动物 --确认
        if (null != m_ensureHeadPanel)
        {
            // Destroys the previous confirm panel so only one exists.
            GameObject.Destroy(m_ensureHeadPanel);
        }

        m_ensureHeadPanel = NGUIComponentFactory.createPanel(gameObject, "selectHeadPlane(panel)", new Vector3(0f, 0f, 0), false);

        //bakPlane
        NGUIComponentFactory.createSprite<UISprite>(m_ensureHeadPanel ,"wdetial" ,m_selectedheadAtlas,"wdetial"
                                                                                                    ,new Vector3(356f,229f ,1f) ,new Vector3(0f,20f ,-0.5f) ,UIWidget.Pivot.Center ,true);
        if (16 == headID)
        {
            //panda 
            NGUIComponentFactory.createSprite<UISprite>(m_ensureHeadPanel, "wpanda", m_selectedheadAtlas, "wpanda"
                                                                                                        , new Vector3(131f, 131f, 1f), new Vector3(-108f, 89f, -0.5f), UIWidget.Pivot.Center, true);

            GameObject ensurebtn = NGUIComponentFactory.createImageButton(m_ensureHeadPanel ,"wSurePandaBtn1" ,m_selectedheadAtlas ,"wSurePandaBtn2"
                                                                                                                                ,"wSurePandaBtn1" ,"wSurePandaBtn3"
                                                                                                                                ,new Vector3(152f,48f,1f) ,new Vector3(85f,-58f,-0.5f) ,null ,null ,true);
            ButtonBaseBehaviour_mono yesPanda = ensurebtn.AddComponent<ButtonBaseBehaviour_mono>();
            yesPanda.clickHander = (GameObject target) =>
            {
                //request to change ActId
                IPCPackageWritter ipw = new IPCPackageWritter(100, 1216);
                uint pandaId = 16;
                ipw.write<uint>(pandaId);
                GameKernalObjects.remoteConnection.sendRemotePackage(ipw);

                //change selectedHeadId
                GameStatics.instance.SelectedHeadID = 16;

                //创建某个动物活动入口
                GameKernalObjects.s_guiImplMgr.m_activityPopupBtns.creatAnimalVSEnter(16);

                // Hides the window once the entry for the chosen head exists.
                hide();

            };
        }
        else if (18 == headID)
        {
            //horse
            NGUIComponentFactory.createSprite<UISprite>(m_ensureHeadPanel ,"whorse" ,m_selectedheadAtlas ,"whorse"
                                                                                                    ,new Vector3(131f,131f,1f),new Vector3(-108f,89f ,-0.5f) ,UIWidget.Pivot.Center,true);

            GameObject ensurebtn = NGUIComponentFactory.createImageButton(m_ensureHeadPanel ,"wSureHorseBtn1" ,m_selectedheadAtlas ,"wSureHorseBtn2"
                                                                                                                                ,"wSureHorseBtn1" ,"wSureHorseBtn3"
                                                                                                                                ,new Vector3(152f,48f,1f) ,new Vector3(85f,-58f,-0.5f) ,null ,null ,true);
            ButtonBaseBehaviour_mono yesHorse = ensurebtn.AddComponent<ButtonBaseBehaviour_mono>();
            // Same flow as the panda confirm, but with id 18.
            yesHorse.clickHander = (GameObject target) =>
            {
                //request to change ActId
                IPCPackageWritter ipw = new IPCPackageWritter(100, 1216);
                uint horseId = 18;
                ipw.write<uint>(horseId);
                GameKernalObjects.remoteConnection.sendRemotePackage(ipw);

                //change selectedHeadId
                GameStatics.instance.SelectedHeadID = 18;

                //创建某个动物活动入口
                GameKernalObjects.s_guiImplMgr.m_activityPopupBtns.creatAnimalVSEnter(18);

                hide();
            };
        }
        else //error
        {
            Debug.LogError("Eorror: animalVS : invalid ID ! Eorror 155 --TL");
            return;
        }

        //gameDetialbtn
        GameObject gamebtn = NGUIComponentFactory.createImageButton(m_ensureHeadPanel ,"wgamedetial1" ,m_selectedheadAtlas ,"wgamedetial2"
                                                                                                                    ,"wgamedetial1" ,"wgamedetial3"
                                                                                                                    ,new Vector3(105f,42f,1f) ,new Vector3(75f,109f,-0.5f) ,null ,null ,true);
        ButtonBaseBehaviour_mono gamebtnDetial = gamebtn.AddComponent<ButtonBaseBehaviour_mono>();
        // Opens the same activity page as the detail button on the choice panel.
        gamebtnDetial.clickHander = (GameObject target) =>
        {
            Application.OpenURL("http://www.game-portal.example/activities/CoinPusher/ForestTest/");

        }; 

        //closeBtn
        GameObject closeBtn = NGUIComponentFactory.createButton(m_ensureHeadPanel ,"closebutton" ,m_selectedheadAtlas ,"btnClose"
                                                                                                                                      , new Vector3(26f, 28f, 1f), new Vector3(150f, 109f, -0.5f), true);
        ButtonBaseBehaviour_mono closeb = closeBtn.AddComponent<ButtonBaseBehaviour_mono>();
        // Both back buttons only swap panels; the confirm panel stays until the next head click
        // replaces it.
        closeb.clickHander = (GameObject target) =>
        {
            m_ensureHeadPanel.SetActive(false);
            m_selectedHeadPanel.SetActive(true);

        };

        //close btn answer
        GameObject ensurebtn2 = NGUIComponentFactory.createImageButton(m_ensureHeadPanel ,"think1" ,m_selectedheadAtlas ,"think2"
                                                                                                                      ,"think1" ,"wthink3"
                                                                                                                      ,new Vector3(151f,49f,1f) ,new Vector3(-85f,-55f,-0.5f) ,null ,null ,true);
        ButtonBaseBehaviour_mono no = ensurebtn2.AddComponent<ButtonBaseBehaviour_mono>();
        no.clickHander = (GameObject target) =>
        {
            m_ensureHeadPanel.SetActive(false);
            m_selectedHeadPanel.SetActive(true);
        };

        //label
        UILabel strLabel = NGUIComponentFactory.createLabel(m_ensureHeadPanel, "tiplabel", GlobalFont.font, new Vector3(-46f, 30f, -0.5f), 0, UIWidget.Pivot.BottomLeft, 17, uint.MaxValue, UILabel.Effect.None, uint.MaxValue, true).GetComponent<UILabel>();
        strLabel.text = "转盘将随机刷新熊猫和罩子龙,击杀他\n们即掉落礼包,并给相对应的队伍加分.\n(非当前选择动物不进行加分记录)";
    }

    /// <summary>
    /// Acts only when the window exists and is visible: it hides the window and creates the
    /// activity entry with id 0, as the close button does.
    /// </summary>
    void onDisposeHandselGame()
    {
        if (null != GameKernalObjects.s_guiImplMgr.m_SelectedHeadWindow && !GameKernalObjects.s_guiImplMgr.m_SelectedHeadWindow.isHide())
        {
            //close selectedHead-window
            GameKernalObjects.s_guiImplMgr.m_SelectedHeadWindow.hide();

            //创建动物活动入口按钮
            GameKernalObjects.s_guiImplMgr.m_activityPopupBtns.creatAnimalVSEnter(0);

            Debug.Log("Log : Selected Head Wnd : DisposeHandselGame : Log 100 --TL ");

            return;
        }
    }

    /***************extern********************/

    public bool VsToggle
    {
        set { m_VsToggle = value; }
    }
}
