/*
 * Builds and drives the NGUI screen for the handsel jackpot wheel. HandselGUIImpl_mono.Start
 * creates "handselPanel" first, and HandselAnimalGUI.Init then looks that panel up by name to lay
 * out one panel per config triple. Start also adds the start and help buttons and the
 * total-handsel digits, and begins a ten-second idle wait followed by a countdown that
 * auto-starts. The start click hands the current index, LoadHandselGame.s_curID, to
 * m_handselBehaviour.StartRotate; while rotating, Update cycles the trunk material colour.
 * HandselEnterAni_mono plays the entry animation and calls StartHandselGame when it stops, and
 * ShowHandselResult later adds a result panel under the same "handselPanel" found by name.
 */
using UnityEngine;
using System.Collections;

///::奖券功能 界面显示脚本


public class HandselAnimalGUI
{
    /// <summary>
    /// Upper bound on the "animalPanel{n}" names that HighLightCurJackpot searches for, matching
    /// the twelve triples of the default array.
    /// </summary>
    private const int MAX_ANIMAL = 12;
    /// <summary>
    /// Created only for the panel whose index equals s_curID; if no index matches, it stays null
    /// and the assert in HighLightCurJackpot fires.
    /// </summary>
    private GameObject m_highLightJackpot;
    /// <summary>
    /// Filled by createLightAni in the order each animation is actually built, which for resources
    /// loaded through the subscriber is load-completion order rather than panel order.
    /// </summary>
    private System.Collections.Generic.List<UISpriteAnimation> m_lightAnisList;

    //3个数值为一组
    //framesPerSecond为0暂停播放 大于0为每秒播放几帧 小于0为倒放
    private int[] m_animalArray = new int[]{ 0,3,10000,
                                     0,3,20000,
                                     0,3,30000,
                                     0,3,40000,
                                     0,3,50000,
                                     0,3,60000,
                                     0,3,70000,
                                     0,3,80000,
                                     0,3,90000,
                                     0,3,100000,
                                     0,3,110000,
                                     0,3,120000
                                    };

    public HandselAnimalGUI()
    {
        
    }

    /// <summary>
    /// Reads the array as triples: a nonzero first value gives a red background and percent text,
    /// the second value picks a suffix string, and the third is the displayed amount. Each triple
    /// becomes one child panel named after its index.
    /// </summary>
    public void Init(HandselGUIImpl_mono guiImpl, int[] array)
    {
        if (array == null)
        {
            // The default triples all carry 3 as the second value, so neither suffix branch below
            // applies to them.
            array = m_animalArray;
        }

        // Re-created on every Init, so animations from an earlier call are no longer paused or
        // sped up by SetLightAniFps.
        m_lightAnisList = new System.Collections.Generic.List<UISpriteAnimation>();

        UIAtlas atlas = SpriteAtlasManager.instance.getAtlas(
            (int)GUI_ATLAS.HANDSEL);
        Com.Assert(atlas != null, " handselAtlas == null");
        GameObject handselPanel = GameObject.Find("handselPanel");
        // Panels are stepped leftward and upward from this corner point.
        float xBegin = Screen.width - 85.5f;
        float yBegin = 35.0f;

        GameObject animalPanel = NGUIComponentFactory.createPanel(handselPanel, "handselAnimPanel", Vector3.zero, false); 
        animalPanel.AddComponent<UIAnchor>().side = UIAnchor.Side.BottomLeft;
        // The length must be a multiple of three, otherwise array[i + 2] reads past the end.
        for (int i = 0; i < array.Length; i = i + 3)
        {
            bool isRedAnimal = array[i] == 0 ? false : true; //类型不为0 显示红动物
            string handselTypeBgName = string.Empty;         //小红动物显示红色背景
            if (isRedAnimal)
            {
                handselTypeBgName = "redBg";
            }
            else if (array[i + 2] >= 80 * GameStatics.instance.cellScore)
            {
                // Non-red amounts at or above 80 × cellScore get yellow; for example, with a
                // cellScore of 1000 the threshold is 80000, so the default amounts from 80000 up
                // would be yellow and the rest green.
                handselTypeBgName = "yellowBg";//黄色背景
            }
            else
            {
                handselTypeBgName = "greenBg"; //绿色背景
            }

            string handselNum = string.Empty;    //奖券数
            if (isRedAnimal)
            {//小红动物显示百分比
                // Red entries show the amount, a percent sign, and resource string 79.
                handselNum = string.Format("{0}%{1}", array[i + 2], I18NReposite.instance.getResString(79));
            }
            else
            {
                handselNum = string.Format("{0}", array[i + 2]);     
            }
            //奖券文字字符串追加乘法符和轮盘数
            if (array[i + 1] == 0)
            {
                // A second value of 0 appends resource string 1 and a value of 1 appends string 2;
                // any other value appends nothing.
                handselNum = string.Format("{0}{1}", handselNum, I18NReposite.instance.getResString(1));
            }
            else if (array[i + 1] == 1)
            {
                handselNum = string.Format("{0}{1}", handselNum, I18NReposite.instance.getResString(2));
            }


            // Half the array length splits the triples into two rows. With 36 values, Length/2 is
            // 18, and i = 21 gives 21 % 18 / 3 = 1, so it sits 171 px left; 21 / 18 = 1, so it
            // sits 74 px up.
            int offsetX = i % (array.Length / 2) / 3 * 171;   //x方向每两个元素为一列(format的行和列与createPanel的行列是相反)
            int offsetY = i / (array.Length / 2) * 74;//总数(11)走y方向
           
            // The name "animalPanel" + index is how HighLightCurJackpot and the TwoRMB dimming
            // find these panels later.
            GameObject panel = NGUIComponentFactory.createPanel(animalPanel, "animalPanel" + i / 3, new Vector3(xBegin - offsetX, yBegin  +offsetY , 3), false);
            NGUIComponentFactory.createSprite<UISprite>(panel, "handselType", atlas, handselTypeBgName,
                                                       new Vector3(0, 0, 3), UIWidget.Pivot.Center, true);
            // Only the current jackpot's panel receives the hidden highlight sprite.
            if (i / 3 == LoadHandselGame.s_curID)
            {//当前奖池为第i/3个
                crateHighLightCurJackpot(panel);
            }
            //生肖头像
            handselTypeBgName = getAnimalHeadByIndex(i / 3);
            // Indices beyond 11 reuse the "pig" head, per getAnimalHeadByIndex.
            GameObject animalHead = NGUIComponentFactory.createSprite<UISprite>(panel, "animalHead", GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas,
                                                        handselTypeBgName, new Vector3(0, 0, -1), UIWidget.Pivot.Center, true);
            animalHead.transform.localPosition = new Vector3(-52, 0, 0);
            
            // Right pivot keeps the text's right edge fixed, so longer numbers extend to the left.
            UILabel lab = NGUIComponentFactory.createLabel(panel, "handselNum", GlobalFont.font, new Vector3(77.81537f, -7.768005f, 0),
                                                     0, UIWidget.Pivot.Right, 18, 0xFFFFFF00, UILabel.Effect.None, 
                                                     0xFF484848, true).GetComponent<UILabel>();  
            lab.text = handselNum;

            //为每一个panel添加灯光动画
            int resourceId = UnityEngine.Random.Range(2020, 2023);
            // Random.Range with int bounds excludes the upper bound, so each panel uses resource
            // 2020, 2021 or 2022.
            createLightAni(panel, resourceId);
        }
        // GameObject.Find returns null for a panel that does not exist, and setAnimalPanelColor
        // ignores null.
        if (GameStatics.instance.cellScore == (int)CellScore_E.TwoRMB)
        {
            //将积分10的最后三个面板涂黑不显示
            setAnimalPanelColor(GameObject.Find("animalPanel11"), new Color(0.3f, 0.3f, 0.3f, 1.0f));
            setAnimalPanelColor(GameObject.Find("animalPanel10"), new Color(0.3f, 0.3f, 0.3f, 1.0f));
            setAnimalPanelColor(GameObject.Find("animalPanel9"), new Color(0.3f, 0.3f, 0.3f, 1.0f));


        }

    }



    /// <summary>
    /// Reveals the highlight sprite, greys every other panel from 0 to 11, and freezes all light
    /// animations. Init must have created the highlight first.
    /// </summary>
    public void HighLightCurJackpot()
    {
        Com.Assert(m_highLightJackpot != null, "highLightJackpot == null");

        // Activating the sprite lets its TweenAlpha run; onFinishedCurJackpotAlphaChange then
        // keeps it pulsing.
        m_highLightJackpot.SetActive(true);
        for (int i = 0; i < MAX_ANIMAL; ++i)
        {
            if (i != LoadHandselGame.s_curID)
            {
                string animalPanelName = string.Format("animalPanel{0}", i);
                GameObject animalPanel = GameObject.Find(animalPanelName);
                if (animalPanel != null)
                {
                    setAnimalPanelColor(animalPanel, new Color(0.3f, 0.3f, 0.3f, 1.0f));
                }
            }
        }
        //暂停灯光的闪烁
        SetLightAniFps(0);
    }

    /// <summary>
    /// Applies only to animations already in the list.
    /// </summary>
    public void SetLightAniFps(int fps)
    {
        foreach(UISpriteAnimation ani in m_lightAnisList)
        {
            ani.framesPerSecond = fps;
        }

    }

    /// <summary>
    /// Indexes by insertion order and throws if fewer than three animations have been added.
    /// </summary>
    public void SetLightAniFpsZeroByCellScore10()
    {
        m_lightAnisList[m_lightAnisList.Count - 1].framesPerSecond = 0;
        m_lightAnisList[m_lightAnisList.Count - 2].framesPerSecond = 0;
        m_lightAnisList[m_lightAnisList.Count - 3].framesPerSecond = 0;
    }

    #region privates
    /// <summary>
    /// Tints every UIWidget under the panel, including labels and head sprites.
    /// </summary>
    private void setAnimalPanelColor(GameObject panel, Color color)
    {
        if (panel == null)
        {
            return;
        }
        UIWidget[] widgets = panel.GetComponentsInChildren<UIWidget>();
        foreach (UIWidget widget in widgets)
        {
            widget.color = color;
        }
    }
    /// <summary>
    /// Resolves light resource resourceId and adds its sprite animation to the panel. If the
    /// resource is not yet loaded, it starts a load whose subscriber calls back here with the same
    /// panel and id, and returns. In packed mode the cached object is an AssetBundle whose
    /// mainAsset is the prefab.
    /// </summary>
    private void createLightAni(GameObject panel, int resourceId)  
    {
        System.Object obj = GameKernalObjects.resourceManager.getResource(resourceId);
        ResourceItem item = GameKernalObjects.getResourceItem(resourceId);
        if (obj == null)
        {
            // The subscriber finishes this panel's light later.
            GameKernalObjects.resourceManager.load(item, new LightAniResourceSubscriber(this, panel));
            return;
        }
        UIAtlas atlas = null;
        GameObject lightAniPrefab = null;
        if (Com.USE_PACK)
        {
            lightAniPrefab = (GameObject)((AssetBundle)obj).mainAsset;
        }
        else
        {
            lightAniPrefab = (GameObject)obj;
        }

        // The animation is built only if the prefab carries a UIAtlas, and only a built animation
        // enters m_lightAnisList.
        atlas = lightAniPrefab.GetComponent<UIAtlas>();

        UISpriteAnimation lightAni = null;
        if (atlas != null)
        {
            lightAni = NGUIComponentFactory.createSpriteAni(panel, "01",
                               new Vector3(103, 24, 1), new Vector3(25, 23, 1), atlas,
                               0, true, UIWidget.Pivot.Center, true, UISpriteAnimation.AniMode.Sequence).GetComponent<UISpriteAnimation>();

        }
        if (lightAni != null)
        {
            m_lightAnisList.Add(lightAni);
        }
    }

    /// <summary>
    /// Creates the highlight sprite on the current panel with a 0-to-1 alpha tween of 0.5 s, kept
    /// inactive until HighLightCurJackpot.
    /// </summary>
    private void crateHighLightCurJackpot(GameObject animalPanel)
    {
        Com.Assert(animalPanel != null, "handselPanel == null.");
        
        m_highLightJackpot = NGUIComponentFactory.createSprite<UISprite>(animalPanel, "getJackpot", GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas, "getJackpot",
                                                       Vector3.zero, UIWidget.Pivot.Center, true);
       
        TweenAlpha tween = m_highLightJackpot.AddComponent<TweenAlpha>();
        tween.from = 0.0f;
        tween.to = 1.0f;
        tween.duration = 0.5f;
        // The finish callback reverses the tween each time it completes, producing an endless fade
        // in and out.
        tween.onFinishedAndDisabled = new UITweener.OnFinished(this.onFinishedCurJackpotAlphaChange);

        m_highLightJackpot.SetActive(false);
    }

    /// <summary>
    /// Swapping from and to before replaying makes each run the reverse of the previous one.
    /// </summary>
    private void onFinishedCurJackpotAlphaChange(UITweener tween)
    {
        TweenAlpha tweenAlpha = (TweenAlpha)tween; 
        float tempAlpha = tweenAlpha.from;
        tweenAlpha.from = tweenAlpha.to;
        tweenAlpha.to = tempAlpha;
        tweenAlpha.Reset();
        tweenAlpha.Play(true);
    }

    /// <summary>
    /// Maps indices 0 to 11 to head sprite names; any other index yields "pig".
    /// </summary>
    private string getAnimalHeadByIndex(int i)
    {
        switch(i)
	{
        case 0:    
            return "goldMouse";
	    case 1:
			return "ox";
		case 2:
			return "tiger";
		case 3:
			return "hare";
		case 4:
			return "dragon";
		case 5:
			return "snake";
		case 6:
			return "horse";
		case 7:
			return "goat";
		case 8:
			return "monkey";
		case 9:
			return "chicken";
		case 10:
			return "dog";
		case 11:
			return "pig";

        default:
            return "pig";

	    }
    }

    #endregion

    #region subscribers
    /// <summary>
    /// Only the two onLoadEnd overloads for a bundle or an object re-enter createLightAni; an error
    /// or a byte load leaves that panel without a light.
    /// </summary>
    public class LightAniResourceSubscriber : IResourceLoadSubscriber
    {
        private HandselAnimalGUI m_animalGUI;
        private GameObject m_panel;
        public LightAniResourceSubscriber(HandselAnimalGUI animalGUI, GameObject panel)
        {
            m_animalGUI = animalGUI;
            m_panel = panel;
        }
        public void onLoadStart(ResourceItem item)
        {

        }
        public void onLoadProgress(ResourceItem item, float progress)
        {

        }
        public void onLoadError(ResourceItem item, string error)
        {

        }
        public void onLoadEnd(ResourceItem item, byte[] fileBytes)
        {

        }
        public void onLoadEnd(ResourceItem item, AssetBundle bundle)
        {
            // Passing item.id makes createLightAni look up the now-cached resource.
            m_animalGUI.createLightAni(m_panel, item.id);
        }
        public void onLoadEnd(ResourceItem item, UnityEngine.Object obj)
        {
            m_animalGUI.createLightAni(m_panel, item.id);
        }
    }
    #endregion
}

/// <summary>
/// Plays the entry sound, briefly holds the sprite animation, and once the animation stops starts
/// the handsel game and destroys its own parent.
/// </summary>
public class HandselEnterAni_mono : MonoBehaviour 
{
    public UISpriteAnimation m_sprAni;
    // Use this for initialization
	void Start () {
        AudioManager.instance.PlayAudio("jinrucaijin.ogg");
        StartCoroutine("pause");
	}

    private IEnumerator pause()
    {
        int oldFrameRate = m_sprAni.framesPerSecond;
        // Waits the length of four frames; at 8 fps that is 1/8 × 4 = 0.5 s.
        yield return new WaitForSeconds(1.0f / oldFrameRate * 4);
        m_sprAni.framesPerSecond = 0;   //停在最后一帧
        yield return new WaitForSeconds(3.0f);
        // Restoring the rate lets the animation reach its end, which Update relies on.
        m_sprAni.framesPerSecond = oldFrameRate;
    }
	
	// Update is called once per frame
	void Update () 
    {
        // Polled every frame; destroying the parent also destroys this object, so the block runs
        // at most once.
        if (!m_sprAni.isPlaying)
        {
            MiscGUITips.instance.HideStopFire();
	        LoadHandselGame.instance.StartHandselGame();
            Destroy(gameObject.transform.parent.gameObject);
        }
	}
}

public class HandselGUIImpl_mono : MonoBehaviour 
{
    //::文字  转动时颜色的设置
    private Color m_startColor = new Color(150 / 255.0f, 0, 0, 1f);
    /// <summary>
    /// Current start and end colours of the trunk lerp; both are overwritten as the cycle advances.
    /// </summary>
    private Color m_endColor = new Color(150 / 255.0f, 150 / 255.0f, 0, 1f);
    /// <summary>
    /// Targets cycled through after the first segment: red, green and yellow at 150/255 intensity.
    /// </summary>
    private Color[] m_colors = new Color[] { new Color(150 / 255.0f, 0, 0, 1f), new Color(0, 150 / 255.0f, 0, 1f),  new Color(150 / 255.0f, 150 / 255.0f, 0, 1f)};
    private const float TRANS_TIME = 0.5f;
    private const string Handsel_Start = "Image Button (startBtn)";
    private const string Handsel_Help = "Button (winnigs_explain)";

    private GameObject m_totalHandselPanel;

    /// <summary>
    /// Time elapsed in the current 0.5 s colour segment.
    /// </summary>
    private float m_runTime;
    private int m_colorIndex;

    public HandselAnimalGUI animalShow
    {
        get
        {
            return m_handselAniGUI;
        }
    }

    public handselBehaviour_mono m_handselBehaviour;

    private GameObject m_handselPanel;
    private GameObject m_topPanel;
    private int m_oldHandselLen;

    private bool m_isStart;

    private GameObject m_helpWindow;

    //---转动前倒数
    private GameObject m_countDownPanel;
    private GameObject m_cdSprite;
    private int m_index;

    private HandselAnimalGUI m_handselAniGUI;
    private GameObject m_startBtnAni;

    private Material m_trunkMat = null;

    private UIAtlas m_handselAtlas = null;

    /// <summary>
    /// Registers the instance globally in Awake, before any Start runs.
    /// </summary>
    void Awake()
    {
        GameKernalObjects.s_handselGUIImpl = this;
    }

    /// <summary>
    /// Builds the panels before HandselAnimalGUI.Init, because Init finds "handselPanel" by name.
    /// </summary>
    void Start()
    {
        m_handselAtlas = SpriteAtlasManager.instance.getAtlas(
            (int)GUI_ATLAS.HANDSEL);
        Com.Assert(m_handselAtlas != null, "handselAtlas == null");
        m_handselPanel = NGUIComponentFactory.createPanel(GameKernalObjects.s_nguiCamera.gameObject, "handselPanel",
                                                               new Vector3(0, 0, 0), false);
        NGUIComponentFactory.createPanel(m_handselPanel, "centerPanel",
                                                               new Vector3(0, 0, 0), false);
        m_topPanel = NGUIComponentFactory.createPanel(m_handselPanel, "topPanel",
                                                               new Vector3(0, 0, 0), false);
        m_topPanel.AddComponent<UIAnchor>().side = UIAnchor.Side.Top;

        m_handselAniGUI = new HandselAnimalGUI();
        // s_handselCfg may be null, in which case Init uses its default triples.
        m_handselAniGUI.Init(this, LoadHandselGame.s_handselCfg);

        //开始按钮
        GameObject btnStart = NGUIComponentFactory.createImageButton(m_handselPanel, Handsel_Start, 
                                                           m_handselAtlas, "startBtn", "startBtn1",
                                                           "startBtn2", new Vector3(120, 81, 1)  ,
                                                           new Vector3(0, 0, 0), null, null, true);
        setButtonBehaviour(btnStart , onBtnStartClick);
        generateStartBtnAni();

        //帮助按钮
        GameObject btnHelp= NGUIComponentFactory.createButton(m_topPanel, Handsel_Help, m_handselAtlas,
                                                           "winnigs_explain", new Vector3(62, 62, 1),
                                                           new Vector3(-456.2988f, -36.5043f, 3), true);
        setButtonBehaviour(btnHelp, onBtnHelpClick);
        //总奖券数
        m_totalHandselPanel = NGUIComponentFactory.createPanel(m_topPanel, "totalHandselPanel",
                                                               new Vector3(0, 0, 0), false);
        NGUIComponentFactory.createSprite<UISprite>(m_totalHandselPanel, "handselNumBg", m_handselAtlas, "winnigs_total",
                                                       new Vector3(353 - 126f, 81f, 1), new Vector3(400.1396f, -42.12036f, 4), UIWidget.Pivot.Center, false).GetComponent<UISprite>();
        setHandsel(GameStatics.instance.handsel);  

        // The coroutine is started by name so that onBtnStartClick can stop it with
        // StopCoroutine("waitToAutoStart").
        m_isStart = false;

        //如果10秒没点开始就自动开始
        StartCoroutine("waitToAutoStart");

        m_helpWindow = null;

        // The material is read only if the object exists; otherwise m_trunkMat stays null.
        GameObject trunk = GameObject.Find("SG_trunk_a2");
        if ( trunk != null )
        {
            m_trunkMat = trunk.renderer.material;
        }
    }

    //10秒没点开始就自动开始
    private IEnumerator waitToAutoStart()
    {
        // Sequence: 10 s idle, then a countdown digit from 9, then another 10 s before
        // auto-starting.
        yield return new WaitForSeconds(10f);  //程序停止10秒,倒数10秒自动开始
        m_index = 9;   //倒数9秒
        m_countDownPanel = NGUIComponentFactory.createPanel(m_handselPanel, "countDownPanel", Vector3.zero, false);
        UIAtlas atlas = GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas;
        m_cdSprite = NGUIComponentFactory.createSprite<UISprite>(m_countDownPanel, "num", atlas, m_index.ToString(), 
                                                                  new Vector3(0, -75, 0), UIWidget.Pivot.Center, true);
        TweenScale Scale = m_cdSprite.AddComponent<TweenScale>();
        Scale.to = new Vector3(35, 43, 0);
        // The digit shrinks from twice its target size down to 35×43 on each play.
        Scale.from = Scale.to * 2f;

        Scale.Reset();
        Scale.Play(true);

        // Each finished scale pass calls onFinishScaled, which steps the countdown.
        Scale.onFinishedAndDisabled = onFinishScaled;

        yield return new WaitForSeconds(10f);
        if (!m_isStart)
        {
            // Passes the start button found by name; if it is gone, onBtnStartClick still starts
            // the rotation but skips the fade.
            onBtnStartClick(GameObject.Find(Handsel_Start));
        }
    }

    /// <summary>
    /// After each scale pass, either fades out and removes the digit once started, or shows the
    /// next lower digit and replays. Below 0 it stops replaying, leaving "0" shown.
    /// </summary>
    void onFinishScaled(UITweener tween)
    {
        if (m_cdSprite == null)
        {
            return;
        }
        //点击开始 播放动画退出
        if (m_isStart && m_cdSprite != null)
        {
            TweenAlpha tween2 = m_cdSprite.AddComponent<TweenAlpha>();
            tween2.from = 1f;
            tween2.to = 0f;
            tween2.Reset();
            tween2.Play(true);
            // The one-second delay leaves time for the fade to play.
            Destroy(m_cdSprite, 1);
        }
        else //未点击开始 倒数 倒计数大于0继续倒数
        {
            --m_index;
            if (m_index < 0)
                return;

            UISprite tempSprite = m_cdSprite.GetComponent<UISprite>();
            // Countdown sprites are named by their digit, "0" to "9", in the foundation atlas.
            tempSprite.sprite = GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas.GetSprite(m_index.ToString());
            AudioManager.instance.PlayAudio("daoshu.ogg");
            tween.Reset();
            tween.Play(true);
        }
    }
    void Update() 
    {
        //开始以后光柱颜色的动画
        updateChangeMatColor(); 
    }

    /// <summary>
    /// Runs only between start and the end of rotation. Each 0.5 s segment makes the old end colour
    /// the new start and takes the next target, so the colours run
    /// red→yellow→green→yellow→red→green→yellow and so on.
    /// </summary>
    void updateChangeMatColor()
    {
        if (m_isStart && !m_handselBehaviour.m_IsFinishRotate)
        {
            m_runTime += Time.deltaTime;
            m_trunkMat.color = Color.Lerp(m_startColor, m_endColor, m_runTime / TRANS_TIME);
            if (m_runTime >= TRANS_TIME)
            {
                ++m_colorIndex;
                if (m_colorIndex >= m_colors.Length)
                {
                    m_colorIndex = 0;
                }
                m_runTime = 0;
                m_startColor = m_endColor;
                m_endColor = m_colors[m_colorIndex];
            }
        }
    }

    /// <summary>
    /// Attaches a click behaviour and routes its click to func; a null button only logs an error.
    /// </summary>
    void setButtonBehaviour(GameObject obj, guiMouseClick func)
    {
        if (obj != null)
        {
            ButtonBaseBehaviour_mono beh = obj.AddComponent<ButtonBaseBehaviour_mono>();
            Com.Assert(beh != null, "beh == null");
            beh.clickHander = func;
        }
        else
        {
            Debug.LogError("SetButtonBehaviour error.");
        }
    }

    /// <summary>
    /// The m_isStart guard makes a manual click and the auto start act only once. It stops the
    /// countdown coroutine, starts rotation at s_curID, and fades the button out.
    /// </summary>
    void onBtnStartClick(GameObject target)
    {
        if (m_isStart)
        {
            return;
        }
        //按开始后停止计数
        StopCoroutine("waitToAutoStart");
        
        m_isStart = true;
        m_handselBehaviour.StartRotate(LoadHandselGame.s_curID);

        if (target == null)
        {
            return;
        }

        //开始按钮隐藏
        TweenAlpha tweenAlpha = target.AddComponent<TweenAlpha>();
        tweenAlpha.from = 1.0f;
        tweenAlpha.to = 0.0f;

        // When the fade completes, the button and its prefab animation are both destroyed.
        tweenAlpha.onFinishedAndDisabled = delegate(UITweener tween) 
        {
            Destroy(tween.gameObject);
            Destroy(m_startBtnAni);
        };

        tweenAlpha.Reset();
        tweenAlpha.Play(true);
        // Lights blink at 6 fps; under TwoRMB the last three list entries are then frozen.
        m_handselAniGUI.SetLightAniFps(6);
        if (GameStatics.instance.cellScore == (int)CellScore_E.TwoRMB)
        {
            m_handselAniGUI.SetLightAniFpsZeroByCellScore10();
        }
    }

    /// <summary>
    /// The help window is built on first use and then only shown or hidden.
    /// </summary>
    void onBtnHelpClick(GameObject target)
    {
        if (m_helpWindow == null)
        {
            createHelpWindow();
        }

        m_helpWindow.SetActive(true);
    }

    void createHelpWindow()
    {
        m_helpWindow = NGUIComponentFactory.createPanel(m_handselPanel, "helpWindow", new Vector3(-280, 50, 0), false);
        NGUIComponentFactory.createSprite<UISprite>(m_helpWindow, "helpWindow", m_handselAtlas, "winnigs_help",
                                                             new Vector3(0, 0, 3), UIWidget.Pivot.Center, true);
        NGUIComponentFactory.createButton(m_helpWindow, "btnClose",
                                          GameKernalObjects.s_guiImplMgr.m_commonUIAtlas,
                                          "btnClose", new Vector3(26, 27, 1), new Vector3(407 - 199.2807f, 236 - 35.29825f, 2), true).AddComponent<ButtonBaseBehaviour_mono>().clickHander =
                                              delegate(GameObject target)
                                              {
                                                  // Closing only deactivates the window, so the next
                                                  // help click reuses it.
                                                  m_helpWindow.SetActive(false);
                                              };
    }

    /// <summary>
    /// Destroying the root panel removes everything built beneath it, including the animal grid.
    /// </summary>
    void OnDestroy()
    {
        if (m_handselPanel != null)
        {
            Destroy(m_handselPanel);
        }

    }

    /// <summary>
    /// Draws one "get"+digit sprite per decimal digit, right-aligned on x = 500.52. For 305, digits
    /// = 3: '3' at 500.52 − 2×22 = 456.52, '0' at 478.52, and '5' at 500.52.
    /// </summary>
    void setHandsel(ulong handsel)
    {
         string str = handsel.ToString();
         int digits = MathUtils.GetNumDigits((int)handsel);
         for (int i = 0; i < digits; ++i)
         {
             NGUIComponentFactory.createSprite<UISprite>(m_totalHandselPanel, "handselNum" + i, m_handselAtlas, 
                                                    "get" + int.Parse(str[i].ToString()),
                                                    new Vector3(48 / 2, 67 / 2, 1), 
                                                    new Vector3(500.5244f - (digits - i - 1) * 44/2, 
                                                      -66.69064f, 3), 
                                                      UIWidget.Pivot.Center, false).GetComponent<UISprite>();

         }
    }

	void generateStartBtnAni()
	{
		// Prefab 402 is parented under handselPanel and destroyed together with the start button
		// after its fade.
		GameObject obj = PrefabManager.instance.getPrefab(402);
		if (obj != null)
        {
            m_startBtnAni = (GameObject)Object.Instantiate(obj);
            m_startBtnAni.transform.parent = m_handselPanel.transform;
            m_startBtnAni.transform.localScale = Vector3.one;
            m_startBtnAni.transform.localPosition = (new Vector3(0 , -2.808021f  , -2));
        }
	}
    
}


public class ShowHandselResult
{
    private GameObject m_handselPanel;
    private GameObject m_centerPanel;// show handsel num

    private UIAtlas m_handselAtlas;

    /// <summary>
    /// Adds a centerPanel under the existing "handselPanel" with a background, a congratulations
    /// sprite, the amount in digit sprites, a currency icon, three light prefabs, a sound, an
    /// optional TwoRMB label and a share entry.
    /// </summary>
    public void OnEnter(uint handselNum)
    {
        m_handselPanel = GameObject.Find("handselPanel");
        Com.Assert(m_handselPanel != null, "handselPanel == null");
        m_handselAtlas = SpriteAtlasManager.instance.getAtlas(
            (int)GUI_ATLAS.HANDSEL);
        m_centerPanel = NGUIComponentFactory.createPanel(m_handselPanel, "centerPanel",
                                                     new Vector3(0, 0, 4), false);
        
        NGUIComponentFactory.createSprite<UISprite>(m_centerPanel, "getbg", m_handselAtlas,
                                                     "getbg", new Vector3(0, 0, 3),
                                                      UIWidget.Pivot.Center, true); 
        NGUIComponentFactory.createSprite<UISprite>(m_centerPanel, "congratulations", m_handselAtlas,
                                                     "congratulations", new Vector3(0, 92+9, 0), 
                                                     UIWidget.Pivot.Center, true);

        int digits = MathUtils.GetNumDigits((int)handselNum);
        int xSpacing = 75;
        // Centres the digits with integer maths. For 120: 75×3/2 = 112 and 75/2 = 37, so startPosX
        // = 75, and the digits land at 75 ('0'), 0 ('2') and −75 ('1').
        float startPosX = xSpacing * digits / 2 - xSpacing / 2;
        for (int i = 0; i < digits; ++i)
        {
            // Takes the least significant digit first, so digit i is placed further left as i
            // grows.
            uint num = handselNum % 10;
            
            NGUIComponentFactory.createSprite<UISprite>(m_centerPanel, "num" + i.ToString(), m_handselAtlas,
                                                     "get" + num.ToString(), new Vector3(startPosX - xSpacing * i, 0, 0),
                                                     UIWidget.Pivot.Center, true);
            handselNum /= 10;
        }

        Handsel_E handselType = Handsel_E.GoldCoin;
        if (LoadHandselGame.s_handselCfg != null)
        {
            // The second value of the current triple gives the currency type; Crystal shows
            // "lottery", and anything else shows the gold coin.
            handselType = (Handsel_E)(LoadHandselGame.s_handselCfg[LoadHandselGame.s_curID * 3 + 1]);
        }

        string str_name = "goldCoin";
        if (handselType == Handsel_E.Crystal)
        {
            str_name = "lottery";
        }


        NGUIComponentFactory.createSprite<UISprite>(m_centerPanel, str_name, m_handselAtlas,
                                                     str_name, new Vector3(0,-92-9, 0), 
                                                     UIWidget.Pivot.Center, true);
        //--------坜粒--------    
        GameObject prefab = PrefabManager.instance.getPrefab(401);   //get light
        // Three light copies: a full-size one in the centre and half-size ones 300 px to each
        // side.
        Vector3[] pos = new Vector3[]{ new Vector3(0, 0, 0),
                                new Vector3(-300, 0, 0),
                                 new Vector3(300, 0, 0) };
        float[] dale = new float[]{ 1, 0.5f, 1 };
        for (int i = 0; i < pos.Length; i++)
        {
            GameObject tmpObj = (GameObject)Object.Instantiate(prefab);
            tmpObj.transform.parent = m_centerPanel.transform;
            tmpObj.transform.localPosition = pos[i];
            // Multiplies the scale the prefab already has rather than replacing it.
            tmpObj.transform.localScale *= dale[i];
        }
        AudioManager.instance.PlayAudio("r3rdlc.wav");//播放转轮盘的音乐
        //-----------------    

        if (GameStatics.instance.cellScore == (int)CellScore_E.TwoRMB)
        {
            GameObject cellScore10 = NGUIComponentFactory.createLabel(m_centerPanel, "CellScore10Lab", GlobalFont.font, new Vector3(0, -172.6316f, 0),
                                                      0, UIWidget.Pivot.Center, 20, 0xFFFFFF00, UILabel.Effect.None,
                                                      0xFF484848, true);
            cellScore10.GetComponent<UILabel>().text = "2000倍以上房间内圈彩金大奖开启60%,30%总彩金大奖,3600万奖券等您拿！";

        }

        //------------微博-------
        GameObject weiboEntry = WeiboShare_mono.instance.createWeiboEntry(
            m_handselPanel, new Vector3( 425, -144, -1 ), new Vector3(76,82,1) );
        // Without a share entry, the click wiring below is skipped.
        if( weiboEntry == null ) return;
        weiboEntry.GetComponent<ButtonBaseBehaviour_mono>().clickHander = 
        delegate( GameObject target )
        {
            // A positive first value in the current triple selects Hundsel_More; zero or negative
            // selects Hundsel_Free.
            int curJackpot = LoadHandselGame.s_handselCfg[LoadHandselGame.s_curID * 3];
            if( curJackpot > 0 )
                Weibo.instance.type = WeiboShareType.Hundsel_More;
            else
                Weibo.instance.type = WeiboShareType.Hundsel_Free;
            WeiboShare_mono.instance.openInHandsel = true;
        };
    }

    /// <summary>
    /// Removes only the result panel; handselPanel and the grid remain.
    /// </summary>
    public void OnExit()
    {
        if (m_centerPanel != null)
        {
            Object.Destroy(m_centerPanel);
        }

    }
}
