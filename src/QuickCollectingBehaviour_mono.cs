/*
 * Runs a gem-collecting panel in an NGUI scene. It tracks red, green and blue gem counts, shows
 * them on labels and a progress bar, and offers three fusion buttons for tiers of 3, 9 and 18 of
 * each colour. Clicking a ready button sends a fusion request over the remote connection, and
 * QuickCollectingBonus later plays a reveal that runs through a chain of tween callbacks. Awake
 * subscribes for game info and Start builds every widget, so the widget fields are null until
 * Start has run. m_isOpen blocks further fusion clicks until the reveal fades out. A sliding
 * ranking panel fills from JSON fetched over HTTP and parsed by the nested FoxDiamondRankData.
 */
#region namespace

using LitJson;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Schema;
using UnityEngine;

#endregion namespace

/// <summary>
/// Implements IGameInfoSubscriber so gameInfoChanged receives the scene-init notice once Awake has
/// registered the instance with GameStatics.
/// </summary>
public class QuickCollectingBehaviour_mono : MonoBehaviour, IGameInfoSubscriber
{
    #region private attributes

    /// <summary>
    /// The numeric values match the bonusType integer taken by QuickCollectingBonus (0 gold coin, 1
    /// crystal). obFinishedFadeIn also casts the value to Handsel_E, so the numbers must stay in
    /// step with that enum.
    /// </summary>
    private enum BonusType_E
    {
        GoldCoin = 0,
        Crystal,
    }

    /// <summary>
    /// Each value is the count of every colour a tier needs. requestMix compares the counts against
    /// it and sends the value itself as a single byte, so the payload is 3, 9 or 18.
    /// </summary>
    private enum QC_E
    {
        RedDiamond = 3,
        GreenDiamond = 9,
        BlueDiamond = 18,
    }

    private GameObject m_quickColPanel;
    /// <summary>
    /// Figure shown on the background and help labels, chosen per cell score in gameInfoChanged. It
    /// is separate from the local target count used inside changedDiamonds.
    /// </summary>
    private int m_maxBonus = 300;
    /// <summary>
    /// Latest counts per colour, written only by changedDiamonds and read by requestMix to decide
    /// whether a fusion may be sent.
    /// </summary>
    private int m_curRedDid = 0;
    private int m_curGreenDid = 0;
    private int m_curBlueDid = 0;
    private UIAtlas m_quickCollectingAtlas;
    private UILabel m_redDidLab;
    private UILabel m_greenDidLab;
    private UILabel m_blueDidLab;
    /// <summary>
    /// Reward amount stored by QuickCollectingBonus and drawn digit by digit in onFinishedBgMak.
    /// </summary>
    private int m_bonus = 0;
    /// <summary>
    /// Per tier, a locked slot holds a dimmed animation (m_btnXAni) and an unlocked slot holds a
    /// clickable panel (m_btnXPanel). Update swaps the animation for the panel once the animation
    /// stops playing, and changedDiamonds swaps back when a tier is lost.
    /// </summary>
    private UISpriteAnimation m_btn3Ani;
    private UISpriteAnimation m_btn9Ani;
    private UISpriteAnimation m_btn18Ani;
    private UIAtlas m_btn3Atlas;
    private UIAtlas m_btn9Atlas;
    private UIAtlas m_btn18Atlas;
    private GameObject m_btn3Panel;
    private GameObject m_btn9Panel;
    private GameObject m_btn18Panel;
    private UISlider m_progressBar;
    private GameObject m_bonusPanel;
    private UILabel m_bgBonusLab;
    private UILabel m_helpBonusLab;
    /// <summary>
    /// Set on a fusion click and cleared only in obFinishedFadeIn, so a second click is ignored
    /// while a reveal is in progress.
    /// </summary>
    private bool m_isOpen = false;
    private TweenColor m_tweenQcBgColor;

    private GameObject m_helpPanel;
    private GameObject m_quickColBgPanel;
    /// <summary>
    /// Holds the parsed ranking; it keeps its previous records when a download returns null or
    /// empty text.
    /// </summary>
    private FoxDiamondRankData m_rankData = new FoxDiamondRankData();
    private string m_rankText;
    /// <summary>
    /// Every label created for ranking rows, so createRankLab can destroy the old rows before
    /// drawing new ones.
    /// </summary>
    private List<GameObject> m_rankLabsList = new List<GameObject>();
    /// <summary>
    /// True while the ranking panel sits at its hidden x of -5.61; false once it has slid to
    /// 178.31.
    /// </summary>
    private bool m_isHide = true;
    private TweenAlpha m_bgTa;
    private GameObject m_scaleTextPanel;
    private ButtonBaseBehaviour_mono m_rankBtn;
    private GameObject m_rankPanel;
    private TweenPosition m_tweenPos;
    private TweenAlpha m_tweenAlpha;
    private UIPanel m_scrollPanel;
    private UIScrollBar m_vScroll;
    private ButtonBaseBehaviour_mono m_helpBtn;
    private GameObject m_quickCollectingBg;
    private GameObject m_cellScore10Tips;
    /// <summary>
    /// Reward type of the current reveal, chosen by QuickCollectingBonus and used to pick the
    /// reward sprite and the jackpot notice.
    /// </summary>
    private BonusType_E m_bonusType;
    /// <summary>
    /// Tier of the most recent fusion click, set even when no request is sent. onFinishedBgMak
    /// reads it to decide whether to add the share entry.
    /// </summary>
    private QC_E m_QC_E;

    #endregion private attributes

    #region implement interface IGameInfoSubscriber

    /// <summary>
    /// Only InitSceneRecieved is handled. It picks the displayed maximum by cell score; any other
    /// cell score keeps the current value, which starts at 300. It writes to labels and colliders
    /// that Start creates.
    /// </summary>
    public void gameInfoChanged(int chairID, GameInfoChangeTypeCode typCode, object param = null)
    {
        switch (typCode)
        {
            case GameInfoChangeTypeCode.InitSceneRecieved:
                switch (GameStatics.instance.cellScore)
                {
                    case (int)CellScore_E.ThirtyRMB:
                        m_maxBonus = 300;
                        break;

                    case (int)CellScore_E.SixRMB:
                        m_maxBonus = 60;
                        break;

                    // At this cell score the background collider is turned off, and the rank and
                    // help buttons are re-enabled explicitly so they still respond.
                    // createCellScore10Tips then adds a hover tip to the background sprite.
                    case (int)CellScore_E.TwoRMB:
                        m_maxBonus = 300;
                        //设置拖动孔时，BonusPanel不能点击
                        UnityUtils.SetCollider(m_quickColBgPanel, false);
                        UnityUtils.SetCollider(m_rankBtn.gameObject, true);
                        UnityUtils.SetCollider(m_helpBtn.gameObject, true);

                        createCellScore10Tips();
                        break;
                }
                // Both the background label and the help panel label show the same chosen maximum.
                m_bgBonusLab.text = m_maxBonus.ToString();
                m_helpBonusLab.text = m_maxBonus.ToString();
                break;
        }
    }

    /// <summary>
    /// Stores the amount and type, then starts the reveal chain. For example,
    /// QuickCollectingBonus(250, 0) later shows the digits 250 with the gold-coin sprite; omitting
    /// the type shows the crystal sprite.
    /// </summary>
    public void QuickCollectingBonus(int bonus, int bonusType = (int)BonusType_E.Crystal)
    {
        m_bonus = bonus;

        // bonusType = 1 表示 [钻石] ， bonusType = 0 表示 [金币]
        m_bonusType = (BonusType_E)bonusType;

        showBonus();
    }

    public void PlayerQuickCollectingChanged(int redDid, int greenDid, int blueDid)
    {
        // changedDiamonds both stores the counts and rebuilds the tier buttons, labels and
        // progress bar.
        changedDiamonds(redDid, greenDid, blueDid);
    }

    /// <summary>
    /// 播放获得一颗宝石的动画
    /// </summary>
    /// <param name="diamondType">diamondType=0:红色宝石, diamondType=1:绿色宝石, diamondType=2:蓝色宝石</param>
    public void ShowAddOneDid(int diamondType)
    {
        // Indexed by diamondType. These points share the x positions of the red, green and blue
        // gem sprites placed in Start, so the flying gem lands on its own counter.
        Vector3[] targetPos = new Vector3[] {
            new Vector3(130.3687f, 158.6526f, 2f),
            new Vector3(184.4222f, 158.6526f, 2f),
            new Vector3(237.7736f, 158.6526f, 2f) };
        UIAtlas atlas = SpriteAtlasManager.instance.getAtlas((int)SpriteAtlasManager.SpriteAtlasType.E_QC_DraggedGemMovedAnim);
        GameObject obj = NGUIComponentFactory.createSpriteAni(m_quickColBgPanel, "01", new Vector3(38, 46, 1), targetPos[diamondType], atlas, 6, false, UIWidget.Pivot.Center);
        // The fly animation is removed after two seconds whether or not it has finished.
        Destroy(obj, 2.0f);

        // The flag is cleared before the bubble is shown, so the first-time bubble appears only
        // while the flag is still true.
        if (TipsConfig.instance.mFtQcTips)
        {
            //播放第一次气泡
            TipsConfig.instance.mFtQcTips = false;
            GameTips.instance.Show(GameTips.GameTips_E.FtQcTips, NGUIPanelObjects.s_centerPanel, new Vector3(-264.8557f, -80.52795f, 3f), 7.0f);
        }
        AudioManager.instance.PlayAudio("gem2.ogg", 0f, false, 0f, false);
    }
    #endregion implement interface IGameInfoSubscriber

    #region private methods

    /// <summary>
    /// Subscribing here, before Start, lets the scene-init notice arrive through gameInfoChanged.
    /// </summary>
    private void Awake()
    {
        m_isOpen = false;
        m_bonus = 0;
        GameStatics.instance.addGameInfoSubscriber(this);
    }

    // Use this for initialization
    private void Start()
    {
        // The atlases are loaded first because every sprite, button and animation built below
        // reads them.
        m_quickCollectingAtlas = SpriteAtlasManager.instance.getAtlas((int)SpriteAtlasManager.SpriteAtlasType.E_QC_BagAndButtonImage);
        m_btn3Atlas = SpriteAtlasManager.instance.getAtlas((int)SpriteAtlasManager.SpriteAtlasType.E_QC_StartButtonAnim_1);
        m_btn9Atlas = SpriteAtlasManager.instance.getAtlas((int)SpriteAtlasManager.SpriteAtlasType.E_QC_StartButtonAnim_2);
        m_btn18Atlas = SpriteAtlasManager.instance.getAtlas((int)SpriteAtlasManager.SpriteAtlasType.E_QC_StartButtonAnim_3);

        // quickColPanel hangs off the shared left panel. Almost every widget below goes under
        // quickColBgPanel, so disabling that panel's collider in gameInfoChanged affects them as a
        // group.
        m_quickColPanel = NGUIComponentFactory.createPanel(NGUIPanelObjects.s_leftPanel, "quickColPanel", new Vector3(-603.716f, -293.4360f, 0.0000f));
        m_quickColBgPanel = NGUIComponentFactory.createPanel(m_quickColPanel, "quickColBgPanel", new Vector3(0, 0, 0.0000f));
        m_quickCollectingBg = NGUIComponentFactory.createSprite<UISprite>(m_quickColBgPanel, "quickCollectingBg", m_quickCollectingAtlas, "quickCollectingBg", new Vector3(184.0f, 128.0f, 6.000f), UIWidget.Pivot.Center, true);

        #region 提示信息

        m_helpBtn = NGUIComponentFactory.createImageButton(m_quickColBgPanel, "helpBtn", m_quickCollectingAtlas, "helpBtn1"
            , "helpBtn2", "helpBtn3", new Vector3(19.0f, 24.0f, 1), new Vector3(260.4395f, 200.0226f, 0)).AddComponent<ButtonBaseBehaviour_mono>();
        // The toggle releases the mouse when the help panel is open and about to close, and
        // captures it when the panel is closed and about to open. It then flips the panel's
        // visibility.
        m_helpBtn.clickHander = delegate(GameObject target)
        {
            if (m_helpPanel.activeSelf)
            {
                GameLogicUtil.ReleaseMouse();
            }
            else
            {
                GameLogicUtil.AddMouse();
            }

            if (m_helpPanel != null)
            {
                m_helpPanel.SetActive(!m_helpPanel.activeSelf);
            }
        };

        // The help panel is parented to the shared centre panel rather than this panel, so it
        // appears in the middle of the screen.
        m_helpPanel = NGUIComponentFactory.createPanel(NGUIPanelObjects.s_centerPanel, "quickCollectingHelpPanel", new Vector3(0, 0, -14.0000f));
        NGUIComponentFactory.createSprite<UISprite>(m_helpPanel, "helpText", m_quickCollectingAtlas, "help", new Vector3(0, 0, 3.0000f), UIWidget.Pivot.Center, true);

        //创建关闭按钮
		NGUIComponentFactory.createButton(m_helpPanel, "btnClose", GameKernalObjects.s_guiImplMgr.m_commonUIAtlas, "btnClose"
            ,new Vector3(26.0f, 27.0f, 1), new Vector3(206.192f, 156.2235f, 2.0000f)).AddComponent<ButtonBaseBehaviour_mono>().clickHander = delegate(GameObject target)
        {
            // Closing always releases the mouse, which pairs with the capture done when the help
            // button opened the panel.
            GameLogicUtil.ReleaseMouse();
            if (m_helpPanel != null)
            {
                m_helpPanel.SetActive(false);
            }
        };

        m_helpBonusLab = NGUIComponentFactory.createLabel(m_helpPanel, "MaxBonus", GlobalFont.font, new Vector3(-17.55207f, 73.00826f, 2.0f), 0,
            UIWidget.Pivot.Center, 18, 0xFFFFFF00, UILabel.Effect.None, 0xFF1C7408).GetComponent<UILabel>();
        // The panel starts hidden. Its maximum label is filled later by gameInfoChanged.
        m_helpPanel.SetActive(false);//默认关闭帮助界面
        #endregion
        // Each colour gets a gem sprite and a label beneath it. changedDiamonds fills the label
        // with "count/target".
        NGUIComponentFactory.createSprite<UISprite>(m_quickColBgPanel, "redDid", m_quickCollectingAtlas, "redDid", new Vector3(130.3687f, 158.6526f, 4.0000f), UIWidget.Pivot.Center, true);
        m_redDidLab = NGUIComponentFactory.createLabel(m_quickColBgPanel, "redDidLab", GlobalFont.font, new Vector3(129.869f, 126.3604f, 4.000f), 0, UIWidget.Pivot.Center, 15, 0xffffff00, UILabel.Effect.None, 0xFF1C7408).GetComponent<UILabel>();

        NGUIComponentFactory.createSprite<UISprite>(m_quickColBgPanel, "greenDid", m_quickCollectingAtlas, "greenDid", new Vector3(184.4222f, 158.6526f, 4.000f), UIWidget.Pivot.Center, true);
        m_greenDidLab = NGUIComponentFactory.createLabel(m_quickColBgPanel, "greenDidLab", GlobalFont.font, new Vector3(183.9223f, 126.3604f, 4.000f), 0, UIWidget.Pivot.Center, 15, 0xffffff00, UILabel.Effect.None, 0xFF1C7408).GetComponent<UILabel>();

        NGUIComponentFactory.createSprite<UISprite>(m_quickColBgPanel, "blueDid", m_quickCollectingAtlas, "blueDid", new Vector3(237.7736f, 158.6526f, 4.0000f), UIWidget.Pivot.Center, true);
        m_blueDidLab = NGUIComponentFactory.createLabel(m_quickColBgPanel, "blueDidLab", GlobalFont.font, new Vector3(239.3795f, 126.3604f, 4.0000f), 0, UIWidget.Pivot.Center, 15, 0xffffff00, UILabel.Effect.None, 0xFF1C7408).GetComponent<UILabel>();

        // The progress bar is filled by changedDiamonds as a fraction of 54.
        m_progressBar = NGUIComponentFactory.createProgressBar(m_quickColBgPanel, "progessBar", new Vector3(1, 1, 1), new Vector3(101.0873f, 92.66434f, 5f),
            new Vector2(166, 16), "processBarBg", new Vector3(166, 16, 1), new Vector3(0, 0, 5), "processBar", new Vector3(166, 16, 1), new Vector3(0, 0, 5),
            m_quickCollectingAtlas, UIFilledSprite.FillDirection.Horizontal, UIWidget.Pivot.Left).GetComponent<UISlider>();

        m_bgBonusLab = NGUIComponentFactory.createLabel(m_quickColBgPanel, "MaxBonus", GlobalFont.font, new Vector3(198.6642f, 56.86229f, 2.0f), 0,
            UIWidget.Pivot.Center, 18, 0xFFFFFF00, UILabel.Effect.None, 0xFF1C7408).GetComponent<UILabel>();

        // createRank must come before changedDiamonds. changedDiamonds(0, 0, 0) then builds the
        // three dimmed tier animations and writes 0/3 to the labels and 0 to the bar, which needs
        // the labels and bar created above.
        createRank();
        changedDiamonds(0, 0, 0);
    }

    /// <summary>
    /// 鼠标悬停在背景上时显示提示
    /// </summary>
    private void createCellScore10Tips()
    {
        // The GetComponent check means the hover handlers and collider are attached only once,
        // even if scene init arrives again. Hovering recreates the tip sprite, replacing any
        // existing one, and leaving destroys it.
        UnityUtils.SetCollider(m_quickCollectingBg, true);
        ButtonBaseBehaviour_mono baseMouse = m_quickCollectingBg.GetComponent<ButtonBaseBehaviour_mono>();
        if (baseMouse == null)
        {
            m_quickCollectingBg.AddComponent<BoxCollider>().isTrigger = true;
            baseMouse = m_quickCollectingBg.AddComponent<ButtonBaseBehaviour_mono>();
            baseMouse.hoverOver = delegate(GameObject target)
            {
                if (m_cellScore10Tips != null)
                {
                    Destroy(m_cellScore10Tips);
                }
                m_cellScore10Tips = NGUIComponentFactory.createSprite<UISprite>(m_quickColPanel, "cellScore10Tips", m_quickCollectingAtlas, "cellScore10Tips",
                    new Vector3(188.1929f, 148.2623f, 0), UIWidget.Pivot.Center);
            };

            baseMouse.hoverOut = delegate(GameObject target)
            {
                if (m_cellScore10Tips != null)
                {
                    Destroy(m_cellScore10Tips);
                }
            };
        }
    }

    private void createRank()
    {
        // Each click flips m_isHide and slides the panel. Only the opening slide starts initRank,
        // which is started by name, so a new download happens every time the panel opens.
        m_rankBtn = NGUIComponentFactory.createImageButton(m_quickColBgPanel, "rankBtn", m_quickCollectingAtlas, "qcRankbtn02"
            , "qcRankbtn01", "qcRankbtn03", new Vector3(26.0f, 27.0f, 1), new Vector3(230.9559f, 202.8306f, 0)).AddComponent<ButtonBaseBehaviour_mono>();
        m_rankBtn.clickHander = delegate(GameObject target)
        {
            m_isHide = !m_isHide;
            toggleRankPanel();

            if (m_isHide == false)
            {
                StartCoroutine("initRank");
            }
        };

        // The panel is created at the hidden position. The TweenPosition stays disabled until
        // toggleRankPanel or the close button resets and plays it.
        m_rankPanel = NGUIComponentFactory.createPanel(m_quickColPanel, "qcRankingPanel", new Vector3(-5.614258f, 381.8876f, 10.0f), false);
        m_tweenPos = m_rankPanel.gameObject.AddComponent<TweenPosition>();
        m_tweenPos.enabled = false;

        NGUIComponentFactory.createSprite<UISprite>(m_rankPanel, "qcRankWin", m_quickCollectingAtlas, "qcRankWin", new Vector3(0, 0, 0), UIWidget.Pivot.Center, true);

        NGUIComponentFactory.createButton(m_rankPanel, "btnClose", GameKernalObjects.s_guiImplMgr.m_commonUIAtlas, "btnClose"
            , new Vector3(26.0f, 27.0f, 1), new Vector3(78.28793f, 148.1947f, -1.0f)).AddComponent<ButtonBaseBehaviour_mono>().clickHander = delegate(GameObject target)
            {
                // The close button only acts while the panel is open. It sets m_isHide so the next
                // rank-button click reopens the panel instead of closing it again.
                if (!m_isHide)
                {
                    m_isHide = true;
                    m_tweenPos.from = new Vector3(178.3063f, 381.8876f, 10f);
                    m_tweenPos.to = new Vector3(-5.614258f, 381.8876f, 10f);
                    m_tweenPos.Reset();
                    m_tweenPos.Play(true);
                }
            };

        // The scroll bar must exist first, because createScrollPanelClip hands m_vScroll to the
        // draggable panel; swapping these two calls would link a null scroll bar.
        createVScroll();
        createScrollPanelClip();
    }

    //切换状态，播放TweenPosition
    private void toggleRankPanel()
    {
        // The from and to points follow the new state: open slides from -5.61 to 178.31 on x, and
        // hide slides the reverse way.
        if (m_isHide == false)//从左向右
        {
            m_tweenPos.from = new Vector3(-5.614258f, 381.8876f, 10);//原始位置
            m_tweenPos.to = new Vector3(178.3063f, 381.8876f, 10);//目标位置
        }
        else
        {
            m_tweenPos.from = new Vector3(178.3063f, 381.8876f, 10);
            m_tweenPos.to = new Vector3(-5.614258f, 381.8876f, 10);
        }

        // Reset returns the tween to its from point so Play starts the slide from the beginning.
        m_tweenPos.Reset();
        m_tweenPos.Play(true);
    }

    private void createScrollPanelClip()
    {
        // The draggable panel's scale of (0, 1, 0) limits dragging to the vertical axis. The clip
        // range is centred at (0, -22.89) and is 183.87 wide by 283.8 tall, with a one-unit soft
        // edge.
        m_scrollPanel = NGUIComponentFactory.createPanel(m_rankPanel, "rankScrollPanel", new Vector3(0f, 0f, -0.5f), false).GetComponent<UIPanel>();
        m_scrollPanel.clipping = UIDrawCall.Clipping.SoftClip;
        UIDraggablePanel uiDragPanel = m_scrollPanel.gameObject.AddComponent<UIDraggablePanel>();
        uiDragPanel.verticalScrollBar = m_vScroll;
        uiDragPanel.scale = new Vector3(0f, 1f, 0f);//当大于0时，鼠标还可拉动几次
        m_scrollPanel.clipRange = new Vector4(0f, -22.89f, 183.87f, 283.8f);
        m_scrollPanel.clipSoftness = Vector2.one; // 边框渐隐

        // Draws 15 pairs of alternating stripes, 54 units apart: i = 0 places them at y 205 and
        // 151, i = 1 at 97 and 43, and i = 14 at -1307 and -1361. Each stripe gets a trigger
        // collider so it receives pointer events.
        for (int i = 0; i < 15; i++)
        {
            GameObject temp01 = NGUIComponentFactory.createSprite<UISprite>(m_scrollPanel.gameObject, "qcRankBg01_" + i, m_quickCollectingAtlas, "qcRankBg", new Vector3(00.0f, 205f - 54 * i * 2.0f, 1.0f), UIWidget.Pivot.Center);
            temp01.AddComponent<BoxCollider>().isTrigger = true;
            GameObject temp02 = NGUIComponentFactory.createSprite<UISprite>(m_scrollPanel.gameObject, "qcRankBg02_" + i, m_quickCollectingAtlas, "qcRankBg02", new Vector3(00.0f, 205f - 54 * (i * 2.0F + 1.0f), 1.0f), UIWidget.Pivot.Center);
            temp02.AddComponent<BoxCollider>().isTrigger = true;
        }
    }

    private void createVScroll()
    {
        // A vertical scroll bar at the right edge of the rank window; the draggable panel drives
        // it.
        m_vScroll = NGUIComponentFactory.createScrollBar(m_rankPanel, "Vscroll", m_quickCollectingAtlas, UIScrollBar.Direction.Vertical
            , "qcScrollBg", "qcScrollThumb", new Vector3(11f, 284f, -0.5f), new Vector3(16f, 35f, -0.5f), new Vector3(86.8674f, 122.2029f, -0.5f)).GetComponent<UIScrollBar>();
    }

    IEnumerator waitToHideRankPanel()
    {
        // After 20 seconds, if the ranking panel is still open, it slides back through
        // toggleRankPanel.
        yield return new WaitForSeconds(20.0f);
        if (!m_isHide)
        {
            m_isHide = true;
            toggleRankPanel();
        }
    }

    private void Update()
    {
        // For each tier, once no button panel exists and the dimmed animation has stopped, the
        // animation is replaced by the clickable button and that tier's hover tip is hidden.
        // playBtnXAni is what sets the animation running by giving it a frame rate.
        if (m_btn18Panel == null && m_btn18Ani != null && !m_btn18Ani.isPlaying)
        {
            GameObject.Destroy(m_btn18Ani.gameObject);
            m_btn18Ani = null;
            createBtn18();
            GameTips.instance.Hide(GameTips.GameTips_E.Qc18);
        }

        if (m_btn9Panel == null && m_btn9Ani != null && !m_btn9Ani.isPlaying)
        {
            GameObject.Destroy(m_btn9Ani.gameObject);
            m_btn9Ani = null;
            createBtn9();
            GameTips.instance.Hide(GameTips.GameTips_E.Qc9);
        }

        if (m_btn3Panel == null && m_btn3Ani != null && !m_btn3Ani.isPlaying)
        {
            GameObject.Destroy(m_btn3Ani.gameObject);
            m_btn3Ani = null;
            createBtn3();
            GameTips.instance.Hide(GameTips.GameTips_E.Qc3);
        }
    }

    private void createBtn3Ani()
    {
        // The guard keeps repeated changedDiamonds calls from stacking animations in the same
        // slot.
        if (m_btn3Ani != null)
        {
            return;
        }
        // Created at 0 frames per second, so it stays on its first frame until playBtn3Ani starts
        // it. The 0.8 alpha marks the tier as locked, and the collider with hover handlers shows
        // the tier tip.
        m_btn3Ani = NGUIComponentFactory.createSpriteAni(m_quickColBgPanel, "01", new Vector3(38.0f, 46.0f, 1), new Vector3(134.7829f, 92.66434f, 4.0000f)
            , m_btn3Atlas, 0, false, UIWidget.Pivot.Center).GetComponent<UISpriteAnimation>();
        m_btn3Ani.gameObject.GetComponent<UISprite>().alpha = 0.8f;
        m_btn3Ani.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        ButtonBaseBehaviour_mono mouse = m_btn3Ani.gameObject.AddComponent<ButtonBaseBehaviour_mono>();
        mouse.hoverOver = delegate(GameObject target)
        {
            GameTips.instance.Show(GameTips.GameTips_E.Qc3, m_quickColBgPanel, new Vector3(347.2861f, 149.7285f, 3.0f));
        };
        mouse.hoverOut = delegate(GameObject target)
        {
            GameTips.instance.Hide(GameTips.GameTips_E.Qc3);
        };
    }

    private void createBtn9Ani()
    {
        // Same as the 3-gem tier, placed in the middle slot at x 191.11.
        if (m_btn9Ani != null)
        {
            return;
        }

        m_btn9Ani = NGUIComponentFactory.createSpriteAni(m_quickColBgPanel, "01", new Vector3(38.0f, 46.0f, 1), new Vector3(191.1118f, 92.66434f, 4.000f)
            , m_btn9Atlas, 0, false, UIWidget.Pivot.Center).GetComponent<UISpriteAnimation>();
        m_btn9Ani.gameObject.GetComponent<UISprite>().alpha = 0.8f;
        m_btn9Ani.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        ButtonBaseBehaviour_mono mouse = m_btn9Ani.gameObject.AddComponent<ButtonBaseBehaviour_mono>();
        mouse.hoverOver = delegate(GameObject target)
        {
            GameTips.instance.Show(GameTips.GameTips_E.Qc9, m_quickColBgPanel, new Vector3(347.2861f, 149.7285f, 3.0f));
        };
        mouse.hoverOut = delegate(GameObject target)
        {
            GameTips.instance.Hide(GameTips.GameTips_E.Qc9);
        };
    }

    private void createBtn18Ani()
    {
        // Same as the 3-gem tier, placed in the right slot at x 255.41.
        if (m_btn18Ani != null)
        {
            return;
        }

        m_btn18Ani = NGUIComponentFactory.createSpriteAni(m_quickColBgPanel, "01", new Vector3(38.0f, 46.0f, 1), new Vector3(255.4158f, 92.66434f, 4.000f)
            , m_btn18Atlas, 0, false, UIWidget.Pivot.Center).GetComponent<UISpriteAnimation>();
        m_btn18Ani.gameObject.GetComponent<UISprite>().alpha = 0.8f;
        m_btn18Ani.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        ButtonBaseBehaviour_mono mouse = m_btn18Ani.gameObject.AddComponent<ButtonBaseBehaviour_mono>();
        mouse.hoverOver = delegate(GameObject target)
        {
            GameTips.instance.Show(GameTips.GameTips_E.Qc18, m_quickColBgPanel, new Vector3(347.2861f, 149.7285f, 3.0f));
        };
        mouse.hoverOut = delegate(GameObject target)
        {
            GameTips.instance.Hide(GameTips.GameTips_E.Qc18);
        };
    }

    private void playBtn3Ani()
    {
        // Full alpha and 5 frames per second start the unlock animation. It does nothing once
        // Update has already swapped the animation for a button.
        if (m_btn3Ani != null)
        {
            m_btn3Ani.gameObject.GetComponent<UISprite>().alpha = 1.0f;
            m_btn3Ani.framesPerSecond = 5;
        }
    }

    private void playBtn9Ani()
    {
        if (m_btn9Ani != null)
        {
            m_btn9Ani.gameObject.GetComponent<UISprite>().alpha = 1.0f;
            m_btn9Ani.framesPerSecond = 5;
        }
    }

    private void playBtn18Ani()
    {
        if (m_btn18Ani != null)
        {
            m_btn18Ani.gameObject.GetComponent<UISprite>().alpha = 1.0f;
            m_btn18Ani.framesPerSecond = 5;
        }
    }

    private void createBtn3()
    {
        // The guard keeps Update from building a second panel. The panel sits exactly where the
        // tier-3 animation stood.
        if (m_btn3Panel != null)
        {
            return;
        }

        m_btn3Panel = NGUIComponentFactory.createPanel(m_quickColBgPanel, "btn3Panel", new Vector3(134.7829f, 92.66434f, 0f));

        ButtonBaseBehaviour_mono mouse = NGUIComponentFactory.createButton(m_btn3Panel, "btn3", m_btn3Atlas
            , "04", new Vector3(38.0f, 46.0f, 1), new Vector3(0.0f, 0.0f, 4.0000f)).AddComponent<ButtonBaseBehaviour_mono>();
        mouse.clickHander = delegate(GameObject target)
        {
            // Ignored while a reveal is running. m_isOpen is set before requestMix, whether or not
            // a packet is then sent.
            if (!m_isOpen)
            {
                m_isOpen = true;
                requestMix(QC_E.RedDiamond);
            }
        };
        // Shows the tier tip for 7 seconds when the button appears, then adds the pulsing mask.
        GameTips.instance.Show(GameTips.GameTips_E.QcBtn3, m_quickColBgPanel, new Vector3(347.2861f, 70.15036f, 3.0f), 7);

        createBtnMask(m_btn3Panel);
    }

    private void createBtn9()
    {
        // Mirrors createBtn3 for the 9-gem tier in the middle slot.
        if (m_btn9Panel != null)
        {
            return;
        }

        m_btn9Panel = NGUIComponentFactory.createPanel(m_quickColBgPanel, "btn9Panel", new Vector3(191.1118f, 92.66434f, 0f));

        ButtonBaseBehaviour_mono mouse = NGUIComponentFactory.createButton(m_btn9Panel, "btn9", m_btn9Atlas
            , "04", new Vector3(38.0f, 46.0f, 1), new Vector3(0f, 0f, 4.0000f)).AddComponent<ButtonBaseBehaviour_mono>();
        mouse.clickHander = delegate(GameObject target)
        {
            if (!m_isOpen)
            {
                m_isOpen = true;
                requestMix(QC_E.GreenDiamond); 
            }
        };
        GameTips.instance.Show(GameTips.GameTips_E.QcBtn9, m_quickColBgPanel, new Vector3(347.2861f, 70.15036f, 3.0f), 7);

        createBtnMask(m_btn9Panel);
    }

    private void createBtn18()
    {
        // Mirrors createBtn3 for the 18-gem tier in the right slot; its tip sits slightly higher,
        // at y 80.53.
        if (m_btn18Panel != null)
        {
            return;
        }

        m_btn18Panel = NGUIComponentFactory.createPanel(m_quickColBgPanel, "btn18Panel", new Vector3(255.4158f, 92.66434f, 0.0f));

        ButtonBaseBehaviour_mono mouse = NGUIComponentFactory.createButton(m_btn18Panel, "btn18", m_btn18Atlas
            , "04", new Vector3(38f, 46f, 1), new Vector3(0f, 0.0f, 4f)).AddComponent<ButtonBaseBehaviour_mono>();
        mouse.clickHander = delegate(GameObject target)
        {
            if (!m_isOpen)
            {
                m_isOpen = true;
                requestMix(QC_E.BlueDiamond); 
            }
        };
        GameTips.instance.Show(GameTips.GameTips_E.QcBtn18, m_quickColBgPanel, new Vector3(347.2861f, 80.53018f, 3.0f), 7);

        createBtnMask(m_btn18Panel);
    }

    private void createBtnMask(GameObject btnPanel)
    {
        // The mask fades from 0 to 1. onFinishedAlphaTween then reverses it each time, so the mask
        // pulses until its button panel is destroyed.
        TweenAlpha ta = NGUIComponentFactory.createSprite<UISprite>(btnPanel, "bagMask", m_quickCollectingAtlas, "bagMask"
            , new Vector3(0f, 0f, 3.500f), UIWidget.Pivot.Center, true).AddComponent<TweenAlpha>();
        ta.from = 0;
        ta.to = 1.0f;
        ta.onFinishedAndDisabled = onFinishedAlphaTween;
    }

    private void onFinishedAlphaTween(UITweener tween)
    {
        // Swaps the ends and replays: a 0→1 run finishes, becomes 1→0, then 0→1 again, and so on.
        TweenAlpha ta = (TweenAlpha)tween;
        float temp = ta.from;
        ta.from = ta.to;
        ta.to = temp;
        ta.Reset();
        ta.Play(true);
    }

    private void requestMix(QC_E type)
    {
        // The tier is recorded before the check, so onFinishedBgMak sees the last clicked tier. A
        // request is sent only when every colour reaches the tier: with counts 9, 9, 5 and
        // GreenDiamond (9), blue fails and nothing is sent.
        m_QC_E = type;
        if (m_curRedDid < (int)type || m_curGreenDid < (int)type
            || m_curBlueDid < (int)type)
        {
            return;
        }

        // The packet carries the tier value as one byte.
        IPCPackageWritter writter = new IPCPackageWritter((int)AssemblyType.Bussiness, (int)GameSubCmd.SubCmdDiamondFusionReq);
        byte param = (byte)type;
        writter.write(param);
        GameKernalObjects.remoteConnection.sendRemotePackage(writter);
        Debug.Log("quick collecting requested...");
    }

    private void changedDiamonds(int redDid, int greenDid, int blueDid)
    {
        // The branches pick the highest tier that all three colours reach. Button panels for any
        // higher tier are destroyed, and their dimmed animations are restored.
        m_curRedDid = redDid;
        m_curGreenDid = greenDid;
        m_curBlueDid = blueDid;

        // maxBonus here is the target shown on the labels: 3 while any colour is below 3, 9 once
        // all colours reach 3, and 18 once all colours reach 9.
        int maxBonus = 3;
        if (m_curRedDid >= 18 && m_curGreenDid >= 18 && m_curBlueDid >= 18)
        {
            playBtn18Ani();
            playBtn9Ani();
            playBtn3Ani();
            maxBonus = 18;
        }
        else if (m_curRedDid >= 9 && m_curGreenDid >= 9 && m_curBlueDid >= 9)
        {
            if (m_btn18Panel != null)
            {
                Destroy(m_btn18Panel);
                m_btn18Panel = null;
            }
            createBtn18Ani();
            playBtn9Ani();
            playBtn3Ani();
            maxBonus = 18;
        }
        else if (m_curRedDid >= 3 && m_curGreenDid >= 3 && m_curBlueDid >= 3)
        {
            if (m_btn18Panel != null)
            {
                Destroy(m_btn18Panel);
                m_btn18Panel = null;
            }
            createBtn18Ani();
            if (m_btn9Panel != null)
            {
                Destroy(m_btn9Panel);
                m_btn9Panel = null;
            }
            createBtn9Ani();
            playBtn3Ani();
            maxBonus = 9;
        }
        else
        {
            if (m_btn18Panel != null)
            {
                Destroy(m_btn18Panel);
                m_btn18Panel = null;
            }
            createBtn18Ani();
            if (m_btn9Panel != null)
            {
                Destroy(m_btn9Panel);
                m_btn9Panel = null;
            }
            createBtn9Ani();
            if (m_btn3Panel != null)
            {
                Destroy(m_btn3Panel);
                m_btn3Panel = null;
            }
            createBtn3Ani();
            maxBonus = 3;
        }

        // Each count is clamped to the target, and the sum is divided by 54 (three colours of 18).
        // Counts 5, 2, 7 with target 3 give fills of 3, 2, 3, so the bar shows 8/54 ≈ 0.148.
        // Counts 10, 12, 9 with target 18 give 31/54 ≈ 0.574.
        int fillRedDid = m_curRedDid > maxBonus ? maxBonus : m_curRedDid;
        int fillGreenDid = m_curGreenDid > maxBonus ? maxBonus : m_curGreenDid;
        int fillBlueDid = m_curBlueDid > maxBonus ? maxBonus : m_curBlueDid;
        float scale = (fillRedDid + fillGreenDid + fillBlueDid) / 54.0f;
        m_progressBar.sliderValue = scale > 1 ? 1 : scale;

        // The labels show the raw count, not the clamped one, so a count above the target reads
        // like 20/18.
        m_redDidLab.text = string.Format("{0}/{1}", m_curRedDid, maxBonus);
        m_greenDidLab.text = string.Format("{0}/{1}", m_curGreenDid, maxBonus);
        m_blueDidLab.text = string.Format("{0}/{1}", m_curBlueDid, maxBonus);
    }

    private void showBonus()
    {
        //播放水晶声音
        AudioManager.instance.PlayAudio("gem3.ogg", 0f, false, 0f, false);
        // Each reveal builds a new panel over the background, with a mask that fades in. When the
        // fade finishes, onFinishedBgMak continues the chain.
        m_bonusPanel = NGUIComponentFactory.createPanel(m_quickColPanel, "showBonus", new Vector3(182.9205f, 126.7296f, 0f));

        m_bgTa = NGUIComponentFactory.createSprite<UISprite>(m_bonusPanel, "bgMask", m_quickCollectingAtlas, "bgMask",
            new Vector3(0.5f, 0f, 3f), UIWidget.Pivot.Center, true).AddComponent<TweenAlpha>();
        m_bgTa.from = 0;
        m_bgTa.to = 1.0f;
        m_bgTa.onFinishedAndDisabled = onFinishedBgMak;
    }

    private void onFinishedBgMak(UITweener tween)
    {
        // Runs when the background mask has faded in. It builds the congratulation text, the
        // reward digits and the reward-type sprite inside a panel that then scales up.
        m_scaleTextPanel = NGUIComponentFactory.createPanel(m_bonusPanel, "scaleTextPanel", new Vector3(0, 0, 0));

        NGUIComponentFactory.createSprite<UISprite>(m_scaleTextPanel, "congratulation", m_quickCollectingAtlas, "congratulation",
            new Vector3(0.5f, 39.90643f, 1f), UIWidget.Pivot.Center, true);

        //播放数字
        int bonus = m_bonus;
        // Digits are laid out from right to left, lowest first, 20 units apart and centred. For
        // bonus 250: num = 3 and offset = 30 - 10 = 20, so 0 goes at x 20, 5 at x 0 and 2 at x
        // -20.
        int num = MathUtils.GetNumDigits(bonus);
        float interval = 20.0f;
        float offset = interval * num / 2 - interval / 2;
        for (int i = 0; i < num; i++)
        {
            int temp = bonus % 10;
            NGUIComponentFactory.createSprite<UISprite>(m_scaleTextPanel, "num" + i.ToString()
                , GameKernalObjects.s_guiImplMgr.m_balanceUIAtlas, temp.ToString()
                , new Vector3(offset - interval * i, 0, 1f), UIWidget.Pivot.Center, true);
            bonus = bonus / 10;
        }

        // The sprite name doubles as the sprite's key in the jackpot image atlas.
        string typeName = "crystal";
        if (m_bonusType == BonusType_E.GoldCoin)
        {
            typeName = "goldCoin";
        }
        UIAtlas jackpotsImageAtlas = SpriteAtlasManager.instance.getAtlas((int)SpriteAtlasManager.SpriteAtlasType.E_PublicJackpotNumberImage);
        NGUIComponentFactory.createSprite<UISprite>(m_scaleTextPanel, typeName, jackpotsImageAtlas, typeName,
            new Vector3(0.5f, -37.97632f, 1f), UIWidget.Pivot.Center, true);

        // The text panel grows from 0.3 to full size over half a second, then onFinishedTweenScale
        // continues the chain.
        TweenScale ts = m_scaleTextPanel.AddComponent<TweenScale>();
        ts.from = new Vector3(0.3f, 0.3f, 0.3f);
        ts.to = new Vector3(1f, 1f, 1f);
        ts.duration = 0.5f;
        ts.onFinishedAndDisabled = onFinishedTweenScale;
        #region 分享


        // Only the 18-gem tier adds a share entry. The early return if it cannot be created
        // happens after the scale tween is set up, so the reveal still continues.
        if (m_QC_E == QC_E.BlueDiamond)
        {
            GameObject weiboButton = WeiboShare_mono.instance.createWeiboEntry(m_scaleTextPanel, new Vector3(60, -50, 1)
                , new Vector3(60.8f, 65.6f, 1));
            if (weiboButton == null)
            {
                return;
            }
            if (weiboButton.GetComponent<BoxCollider>() == null)
            {
                Debug.Log("log : weibo : QC_E.BlueDiamond : <BoxCollider> is null ! 209 --ZX");
            }
            if (weiboButton.GetComponent<BoxCollider>().enabled == false)
            {
                Debug.Log("log : weibo : QC_E.BlueDiamond : <BoxCollider> is enabled = false ! 209 --ZX");
                weiboButton.GetComponent<BoxCollider>().enabled = true;
            }

            // Clicking the share entry records the share type for this feature.
            weiboButton.GetComponent<ButtonBaseBehaviour_mono>().clickHander = delegate(GameObject target)
            {
                Weibo.instance.type = (int)Weibo.Weibo_E.QC_E;
            };
        }
        #endregion
    }

    private void onFinishedTweenScale(UITweener tween)
    {
        // Plays the celebration animation, schedules the falling-crystal animation after a
        // 0.8-second delay, then passes the scaled text panel to waitToFadeIn.
        UIAtlas atlas = SpriteAtlasManager.instance.getAtlas((int)SpriteAtlasManager.SpriteAtlasType.E_PublicHappyAnim);
        NGUIComponentFactory.createSpriteAni(m_scaleTextPanel, "01", new Vector3(183f, 171f, 1.0f),
            new Vector3(0.5f, 0f, 2f), atlas, 6, true, UIWidget.Pivot.Center, false);

        createFallDiamondAni(m_scaleTextPanel);

        StartCoroutine("waitToFadeIn", tween.gameObject);
    }
    private void createFallDiamondAni(GameObject parent)
    {
        DynamicPlayAni_mono playAni1 = parent.AddComponent<DynamicPlayAni_mono>();
        playAni1.setDelayTime(0.8f, true);
        playAni1.playAni2("fallDiamdAni01", (int)SpriteAtlasManager.SpriteAtlasType.E_PublicFallCrystalAnim, new Vector3(413f, 451f, 1.0f), new Vector3(125, 20, 1), 4, false, true);
    }
    IEnumerator waitToFadeIn(GameObject obj)
    {
        // After 6 seconds, both the text panel and the background mask fade to 0. Clearing the
        // mask's callback keeps onFinishedBgMak from running again and rebuilding the text; only
        // the text fade's callback ends the reveal.
        yield return new WaitForSeconds(6.0f);
        TweenAlpha ta = obj.AddComponent<TweenAlpha>();
        ta.from = 1;
        ta.to = 0;
        ta.Reset();
        ta.Play(true);
        ta.onFinishedAndDisabled = obFinishedFadeIn;

        m_bgTa.from = 1;
        m_bgTa.to = 0;
        m_bgTa.onFinishedAndDisabled = null;
        m_bgTa.Reset();
        m_bgTa.Play(true);
    }

    private void obFinishedFadeIn(UITweener tween)
    {
        // Clears m_isOpen so fusion clicks work again, removes the whole reveal panel, and
        // announces the jackpot change for the reward type.
        m_isOpen = false;

        GameObject.Destroy(m_bonusPanel);
        MiscGUITips.instance.ShowJackpotChange((Handsel_E)m_bonusType);
    }

    IEnumerator initRank()
    {
        // No ranking is fetched at the TwoRMB cell score. The server ID is appended when server
        // info exists; otherwise the parameter is left empty.
        if ((int)CellScore_E.TwoRMB != GameStatics.instance.cellScore)
        {
            string serverID = string.Empty;
            if (GameStatics.instance.serverInfo != null)
            {
                serverID = GameStatics.instance.serverInfo.wServerID.ToString();
            }
            string url = "http://www.rankings.example/RankList/CoinPusher/Game/CoinPusherGemstoneSynthesisRank.aspx?serverID=" + serverID;

            // In standalone mode a local file replaces the remote address.
            if (Com.isStandaloneEnabled)
            {
                url = @"file://F:\test.htm";
            }
            WWW www = new WWW(url);
            // The coroutine waits for the download, then parses the text and rebuilds the labels.
            yield return www;
            m_rankText = www.text;
            m_rankData.Parse(m_rankText);

            createRankLab();
        }
    }

    private void createRankLab()
    {
        // Old row labels are destroyed immediately so they are gone before the new rows are built
        // in the same frame. If no parse has succeeded yet, the list is null and the panel is left
        // empty.
        for (int i = 0; i < m_rankLabsList.Count; i++)
        {
            DestroyImmediate(m_rankLabsList[i]);
            m_rankLabsList[i] = null;
        }
        m_rankLabsList.Clear();

        List<FoxDiamondRankData.RankRecord> list = m_rankData.GetRankDatas();
        if (null == list)
        {
            return;
        }

        // Each record becomes a row of date, name and bonus labels, 18 units apart: row 0 at y
        // 220.48, row 1 at 202.48. Parse caps the list at 90 rows.
        for (int i = 0; i < list.Count; i++)
        {
            GameObject temp01 = NGUIComponentFactory.createLabel(m_scrollPanel.gameObject, "Date" + i, GlobalFont.font
                , new Vector3(00.0f - 87.19937f, 220.4797f - 18 * i, -1.0f), 0, UIWidget.Pivot.Left, 15, uint.MaxValue);
            temp01.GetComponent<UILabel>().text = list[i].date;
            m_rankLabsList.Add(temp01);

            GameObject temp02 = NGUIComponentFactory.createLabel(m_scrollPanel.gameObject, "name" + i, GlobalFont.font
                , new Vector3(00.0f - 49.31198f, 220.4797f - 18 * i, -1.0f), 0, UIWidget.Pivot.Left, 15, uint.MaxValue);
            temp02.GetComponent<UILabel>().text = list[i].name;
            m_rankLabsList.Add(temp02);

            GameObject temp03 = NGUIComponentFactory.createLabel(m_scrollPanel.gameObject, "bonus" + i, GlobalFont.font
                , new Vector3(40.96957f, 220.4797f - 18 * i, -1.0f), 0, UIWidget.Pivot.Left, 15, uint.MaxValue);
            temp03.GetComponent<UILabel>().text = list[i].bonus;
            m_rankLabsList.Add(temp03);
        }

        // Resetting the draggable panel moves the view back to the top of the new content.
        UIDraggablePanel uiDraggablePanel = m_scrollPanel.gameObject.GetComponent<UIDraggablePanel>();
        uiDraggablePanel.ResetPosition();
    }

    #region FoxDiamondRankData

    /// <summary>
    /// Turns JSON shaped like {"Rank": [[date, name, bonus], ...]} into display-ready records.
    /// </summary>
    public class FoxDiamondRankData
    {
        private JsonData m_jsonData;

        private List<RankRecord> m_recList;

        public FoxDiamondRankData()
        {
        }

        public void Parse(string text)
        {
            // Null or empty text is logged and leaves the previous records in place. Otherwise the
            // list is replaced before parsing begins.
            if (null == text)
            {
                Debug.LogError("text == null");
                return;
            }

            if (text == string.Empty)
            {
                Debug.LogError("text == string.Empty");
                return;
            }
            m_recList = null;
            m_recList = new List<RankRecord>();
            m_jsonData = JsonMapper.ToObject(text);

            // If "Rank" is not an array, a warning is logged and the list stays empty rather than
            // null.
            if (m_jsonData["Rank"].IsArray)
            {
                string sample = "sample";

                for (int i = 0; i < m_jsonData["Rank"].Count; ++i)
                {
                    // Entries without exactly three elements are logged and skipped, and they do
                    // not count toward the 90-record cap.
                    if (3 == m_jsonData["Rank"][i].Count)
                    {
                        RankRecord rec = new RankRecord();
                        // Keeps the text before the first space, then drops everything up to and
                        // including the first '-'. A value shaped "Y-M-D T" becomes "M-D". If
                        // there is no '-', IndexOf gives -1, so Remove(0, 0) leaves the text
                        // unchanged.
                        string dateTmp = m_jsonData["Rank"][i][0].ToString();

                        string[] dateStr = dateTmp.Split(new char[] { ' ' });
                        rec.date = dateStr[0];
                        rec.date = rec.date.Remove(0, rec.date.IndexOf('-') + 1);

                        // sample holds the last date that was shown, so a run of equal dates shows
                        // the date only on its first row and blanks the rows after it.
                        if (sample == rec.date)
                        {
                            rec.date = string.Empty;
                        }
                        else
                        {
                            sample = rec.date;
                        }

                        rec.name = m_jsonData["Rank"][i][1].ToString();
                        // The name is cut to 11 characters and the bonus to 6, so both fit their
                        // label columns.
                        if (rec.name.Length > 11)
                        {
                            rec.name = rec.name.Remove(11);
                        }

                        rec.bonus = m_jsonData["Rank"][i][2].ToString();
                        if (rec.bonus.Length > 6)
                        {
                            rec.bonus = rec.bonus.Remove(6);
                        }

                        m_recList.Add(rec);

                        // Parsing stops once 90 records are collected.
                        if (m_recList.Count >= 90)
                        {
                            break;
                        }
                    }
                    else
                    {
                        Debug.LogError("parse error.");
                    }
                }
            }
            else
            {
                Debug.LogWarning("no data");
            }
        }

        /// <summary>
        /// Returns null until a Parse call has got past the null and empty checks; createRankLab
        /// treats null as nothing to draw.
        /// </summary>
        public List<RankRecord> GetRankDatas()
        {
            return m_recList;
        }

        /// <summary>
        /// Holds the three fields as ready-to-display strings, after the date, name and bonus have
        /// been trimmed.
        /// </summary>
        public struct RankRecord
        {
            public string date;
            public string name;
            public string bonus;
        }
    }

    #endregion FoxDiamondRankData

    #endregion private methods
}
