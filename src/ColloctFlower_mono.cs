/*
 * Runs a singleton window that puts its entry button on the shared right panel and builds its own
 * content only after an opening sprite animation first finishes. Awake creates the
 * hidden-until-needed top panel and the entry button. windowResLoadComplete starts the animation,
 * and its finish callback builds the close button, two tabs and five child panels once, then calls
 * appearWnd to restore visibility and select the first tab. Game info updates map the table's cell
 * score to a room score. A counter lets several callers share one looping reward animation on the
 * right panel.
 */
using UnityEngine;

public class ColloctFlower_mono : WindowBaseBehaviour_mono, IGameInfoSubscriber
{
    /// <summary>
    /// Becomes true on the first animation finish, so later finishes reuse the child panels instead
    /// of creating a second set.
    /// </summary>
    bool test = false;

    protected override void Awake()
    {
        base.Awake();

        // Default room score, kept if InitSceneRecieved never arrives or the cell score matches
        // none of the three mapped cases.
        m_roomScore = RoomScore.Ten_Room;
        GameStatics.instance.addGameInfoSubscriber(this);

        // The static instance property returns null until this Awake has run.
        m_instance = this;
        gameObject.GetComponent<UIAnchor>().depthOffset = 0.1f;

        // Every piece of window content is parented here, so activating or hiding this one panel
        // shows or hides all of it.
        m_topPlane = NGUIComponentFactory.createPanel(gameObject, "topPlane", Vector3.zero);

        m_colloctFlowerAtlas = SpriteAtlasManager.instance.getAtlas(250);

        // The child panels stay null until onAniFinshed builds them; tabBtnChange and appearWnd
        // dereference them, so they must not run before that.
        m_flowerDetail = null;
        m_flowerRank = null;
        m_flowerHonorRank = null;
        m_flowerAchievement = null;

        m_rewardAni = null;
        m_rewardAniCounter = 0;

        createColloctFlowerEntyBtn();
    }

    private void createColloctFlowerEntyBtn()
    {
        // The entry button is parented to the shared right panel rather than to this window's
        // object.
        GameObject obj = NGUIComponentFactory.createImageButton(NGUIPanelObjects.s_rightPanel, "colloctFlowerBtn",
                                                                m_colloctFlowerAtlas, "CollectBtn1", "CollectBtn2",
                                                                "CollectBtn3", new Vector3(63, 64, 1),
                                                                new Vector3(405.0f, 80.0f, 20.0f), null, null, true);
        ButtonBaseBehaviour_mono btnColloctFlower = obj.AddComponent<ButtonBaseBehaviour_mono>();
        // A click calls the inherited toggle.
        btnColloctFlower.clickHander = delegate
        {
                    toggle();
        };

        // Hovering shows a tooltip panel, and leaving destroys it, so each hover builds a fresh
        // one.
        btnColloctFlower.hoverOver = delegate
        {
                createPopupTesk();
        };

        btnColloctFlower.hoverOut = delegate
        {
                destoryPopupTesk();
        };
    }

    private GameObject m_teskPlane = null;
    private void createPopupTesk()
    {
        // Once destroyed, Unity's overloaded null comparison treats m_teskPlane as null, so the
        // next hover recreates the panel without the field being reset.
        if (null == m_teskPlane)
        {
            m_teskPlane = NGUIComponentFactory.createPanel(NGUIPanelObjects.s_rightPanel, "teskPlane", new Vector3(290, 130, -20));
            NGUIComponentFactory.createSprite<UISprite>(m_teskPlane, "teskBg", m_colloctFlowerAtlas, "teskBg");
        }
    }

    private void destoryPopupTesk()
    {
        Destroy(m_teskPlane);
    }

    void Update()
    {
        // Checked every frame, so hide() is called repeatedly for as long as the flag stays set.
        if (LoadHandselGame.s_IsEnable)
        {
            hide();
        }
    }

    protected override void windowResLoadComplete()
    {
        base.windowResLoadComplete();

        m_dyAni = gameObject.AddComponent<DynamicPlayAni_mono>();
        // Plays at 8 fps, not looping, with isDestroy false. The sprite and component therefore
        // survive the finish, and onShow can replay them through Reset.
        m_dyAni.playAni2("showBook1", 2053, new Vector3(699, 455, 1), new Vector3(0, 0, 1), 8, false, false);
        // The finish callback is read when playback ends, not when playAni2 returns, so attaching
        // it after the call still works.
        m_dyAni.onFinishedPlay = onAniFinshed;
    }

    private void onAniFinshed(DynamicPlayAni_mono dynameic)
    {
        if (!test)
        {
            test = true;
            m_topPlane.SetActive(true);
            createBtnGroup();
		
			// Four panels sit at z -1; the reward tip panel uses z -3.
			m_flowerDetail				 = NGUIComponentFactory.createPanel(m_topPlane, "FlowerDetail", new Vector3(0, 0, -1)).AddComponent<ColloctFlowerTeskDetail_mono>();
			m_flowerRank					 = NGUIComponentFactory.createPanel(m_topPlane, "FlowerRankWnd", new Vector3(0, 0, -1)).AddComponent<ColloctFlowerRanking_mono>();
			m_flowerHonorRank			 = NGUIComponentFactory.createPanel(m_topPlane, "flowerHonorRank", new Vector3(0, 0, -1)).AddComponent<ColloctFlowerHonorRank_mono>();
			m_flowerAchievement			 = NGUIComponentFactory.createPanel(m_topPlane, "FlowerAchievement", new Vector3(0, 0, -1)).AddComponent<ColloctFlowerAchievement_mono>();
			m_flowerRewardTip				 = NGUIComponentFactory.createPanel(m_topPlane, "FlowerRewardTip", new Vector3(0, 0, -3)).AddComponent<ColloctFlowerReward_mono>();
	   }
		
		appearWnd();
    }

    private void createBtnGroup()
    {
        GameObject obj = NGUIComponentFactory.createImageButton(m_topPlane, "btnClose", m_colloctFlowerAtlas, "btnClose2",
                                                                "btnClose1", "btnClose3", new Vector3(27, 27, 1), new Vector3(300, 210, -0.5f));
        ButtonBaseBehaviour_mono btnClose = obj.AddComponent<ButtonBaseBehaviour_mono>();
        // The close button hides the window; it does not destroy the built panels.
        btnClose.clickHander = delegate
        {
            hide();
        };

        m_imageBtnGroup = new ImageButton2Group();

        m_uiImageBtn01 = NGUIComponentFactory.createImageButton2(m_topPlane, "achbtn1", m_colloctFlowerAtlas,
                                                                 "achbtn2", null, "achbtn3", new Vector3(47, 113, 1),
                                                                 new Vector3(-342, 140, -1)).GetComponent<UIImageButton2>();

        m_uiImageBtn02 = NGUIComponentFactory.createImageButton2(m_topPlane, "curbtn1", m_colloctFlowerAtlas, "curbtn2",
                                                                 null, "curbtn3", new Vector3(47, 115, 1),
                                                                 new Vector3(-342, 30, -1)).GetComponent<UIImageButton2>();

        // The buttons are added in this order, and appearWnd selects index 0.
        m_imageBtnGroup.addButton(m_uiImageBtn01);
        m_imageBtnGroup.addButton(m_uiImageBtn02);

        m_imageBtnGroup.tabButtonChanged = tabBtnChange;
    }

    private void tabBtnChange(UIImageButton2 tabButton)
    {
        // Only the detail and achievement panels are switched by the tabs; the ranking, honor and
        // reward panels are left as they are.
        if (tabButton == m_uiImageBtn01)
        {
            m_flowerDetail.appear(true);
            m_flowerAchievement.appear(false);
        }
        else if (tabButton == m_uiImageBtn02)
        {
            m_flowerDetail.appear(false);
            m_flowerAchievement.appear(true);
        }
    }

    private void createHaveRewardAni()
    {
        // One looping reward animation is created at the entry button's position (z 19 against the
        // button's 20). Each later request only raises the counter.
        if (null == m_rewardAni)
        {
            m_rewardAni = NGUIPanelObjects.s_rightPanel.AddComponent<DynamicPlayAni_mono>();
            m_rewardAni.playAni2("Reward01", 2052, new Vector3(76, 73, 1), new Vector3(405.0f, 80.0f, 19.0f), 1, true, true);
        }
        m_rewardAniCounter++;
    }

    public void destoryHaveRewardAni()
    {
        if (null != m_rewardAni)
        {
            m_rewardAniCounter--;
            // The animation is removed only when the last request is released. For example, two
            // creates give a count of 2; the first destroy leaves 1 and the animation keeps
            // playing, and the second reaches 0 and destroys it.
            if (m_rewardAniCounter <= 0)
            {
                m_rewardAni.destroyAni();
            }
        }
    }

    protected override void onWindowHideBefore(ObjectFading fading)
    {
        base.onWindowHideBefore(fading);

        if (null != m_wndHideBefore)
        {
            // Handlers registered through wndHideBefore run after the base class has done its own
            // hide-before work.
            m_wndHideBefore();
        }
    }

    protected override void onHide()
    {
        base.onHide();
    }

    protected override void onShow()
    {
        base.onShow();

        // Replays the opening animation. This needs windowResLoadComplete to have created m_dyAni
        // first.
        m_dyAni.Reset();
    }

    protected override void onWindowShowBefore(ObjectFading fading)
    {
        base.onWindowShowBefore(fading);

        // The content is hidden before showing, so only the animation is visible until its finish
        // calls appearWnd.
        m_topPlane.SetActive(false);
    }

    protected override void onWindowHideAfter(ObjectFading fading)
    {
        base.onWindowHideAfter(fading);

        // The hide-after callbacks are invoked when the window has finished hiding.
        if (null != m_wndHideAfter)
        {
            m_wndHideAfter();
        }
    }

    private void appearWnd()
    {
        // Restores full alpha on sprites and labels and re-enables colliders under the top panel.
        // GetComponentsInChildren without includeInactive skips inactive children, so panels
        // hidden by appear(false) are not touched.
        if (!m_topPlane.activeInHierarchy)
        {
            m_topPlane.SetActive(true);
        }
        var targetsp = m_topPlane.GetComponentsInChildren<UISprite>();
        foreach (var v in targetsp)
        {
            v.alpha = 1.0f;
        }
        var targetlb = m_topPlane.GetComponentsInChildren<UILabel>();
        foreach (var v in targetlb)
        {
            v.alpha = 1.0f;
        }
        var targetCD = m_topPlane.GetComponentsInChildren<Collider>();
        foreach (var v in targetCD)
        {
            if (!v.enabled)
            {
                v.enabled = true;
            }
        }

        // Selects the first tab and sets the two tab panels to match, because selecting the button
        // may not raise tabButtonChanged.
        m_imageBtnGroup.setCurrentButton(0);

        m_flowerDetail.appear(true);
        m_flowerAchievement.appear(false);
    }

    public static ColloctFlower_mono instance
    {
        get { return m_instance; }
    }

    public void gameInfoChanged(int chairID, GameInfoChangeTypeCode typCode, object param = null)
    {
        switch (typCode)
        {
            case GameInfoChangeTypeCode.InitSceneRecieved:
                // ThirtyRMB maps to TenThousand_Room, SixRMB to TwoThousand_Room and TwoRMB to
                // Ten_Room. Any other cell score keeps the previous room score.
                switch (GameStatics.instance.cellScore)
                {
                    case (int)CellScore_E.ThirtyRMB:
                        m_roomScore = RoomScore.TenThousand_Room;
                        break;

                    case (int)CellScore_E.SixRMB:
                        m_roomScore = RoomScore.TwoThousand_Room;
                        break;

                    case (int)CellScore_E.TwoRMB:
                        m_roomScore = RoomScore.Ten_Room;
                        break;

                    default:
                        break;
                }
                break;
            default:
                break;
        }
    }

    protected override int windowID
    {
        get { return 1013; }
    }

    #region member

    private static ColloctFlower_mono m_instance;

    public UIAtlas ColloctFlowerAtlas
    {
        // Both branches return the field itself.
        get { return m_colloctFlowerAtlas == null ? null : m_colloctFlowerAtlas; }
    }

    public WndChangeBehav wndHideBefore
    {
        get { return m_wndHideBefore; }
        // Assigning adds a handler with +=. Assigning null therefore clears nothing, and there is
        // no way to remove a handler.
        set { m_wndHideBefore += value; }
    }

    public WndChangeBehav wndHideAfter
    {
        get { return m_wndHideAfter; }
        set { m_wndHideAfter += value; }
    }

    public RoomScore roomScore
    {
        get { return m_roomScore; }
    }

    private UIAtlas m_colloctFlowerAtlas;
	private GameObject		m_topPlane;				// 整个湿地放生都是以这个游戏对象為根

	private ColloctFlowerTeskDetail_mono 	m_flowerDetail;				// 物种详情
	private ColloctFlowerRanking_mono		m_flowerRank;				// 放水排行榜
	private ColloctFlowerHonorRank_mono	    m_flowerHonorRank;			// 名人堂
	private ColloctFlowerAchievement_mono	m_flowerAchievement;			// 任务列表
	private ColloctFlowerReward_mono			m_flowerRewardTip;			// 任务奖励界面

    private DynamicPlayAni_mono m_rewardAni;
    /// <summary>
    /// Counts outstanding reward-animation requests. It can go below zero if more releases than
    /// creates occur, and destoryHaveRewardAni treats that the same as zero.
    /// </summary>
    private int m_rewardAniCounter;

    private DynamicPlayAni_mono m_dyAni;

    private WndChangeBehav m_wndHideBefore;
    private WndChangeBehav m_wndHideAfter;

    #endregion

    private ImageButton2Group m_imageBtnGroup;
    private UIImageButton2 m_uiImageBtn01;
    private UIImageButton2 m_uiImageBtn02;

    private RoomScore m_roomScore;
}
