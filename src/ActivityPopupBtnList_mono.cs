/*
 * Builds and drives a horizontal strip of activity entry buttons in the right panel, plus a toggle
 * button that slides the strip sideways. Awake creates a clipped, draggable container panel, the
 * toggle and the fixed activity button. Later buttons are added by game events that arrive through
 * gameInfoChanged once Start has registered the component, or by public calls. Every entry button
 * is placed by the slot counter m_index, kept in m_btnList in slot order, and may own an animated
 * sprite recorded in m_aniMap. removeEnterBtn destroys a button together with its animation and
 * re-packs the remaining buttons from the right.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActivityPopupBtnList_mono : MonoBehaviour, IGameInfoSubscriber
{

    /// <summary>
    /// X of slot 0 inside the container panel; slot i sits at BtnStartX - BtnOffSetX * i, so
    /// buttons fill from right to left.
    /// </summary>
    private const float BtnStartX = 406.5761f;
    /// <summary>
    /// Slot spacing of 63 units; for example slot 2 sits at 406.5761 - 126 = 280.5761.
    /// </summary>
    private const float BtnOffSetX = 54 + 9f;


    /// <summary>
    /// Set in Awake and returned by the instance property; the most recently awakened component is
    /// the one returned.
    /// </summary>
    private static ActivityPopupBtnList_mono m_instance;

    private GameObject m_btnListPanel;
    private UIDraggablePanel m_draggablePanel;

    /// <summary>
    /// Next free slot; each create method increments it, and removeEnterBtn resets it to the list
    /// count.
    /// </summary>
    private int m_index;

    private UIAtlas m_popupBtnsAtlas;
    private UIAtlas m_miscAtlas;
    private UIAtlas m_activityAniAtlas;

    /// <summary>
    /// True for the extended position at x 0; the toggle button flips it before each slide starts.
    /// </summary>
    private bool m_isPopup;
    private Vector3 m_moveTo;
    private bool m_isMoving;
    private float m_MoveSpeed;
    /// <summary>
    /// Arrow sprite showing the slide direction; it is destroyed when a slide starts and recreated
    /// when the slide ends.
    /// </summary>
    private GameObject m_directionSprite;

    private GameObject m_fpEnterBtn; //灵盈人气板入口

    /// <summary>
    /// Entry buttons in slot order; after every re-pack, list index equals slot number.
    /// </summary>
    private List<GameObject> m_btnList;


    /// <summary>
    /// Maps an entry button to its animated sprite so both can be destroyed together.
    /// </summary>
    private Dictionary<GameObject, GameObject> m_aniMap;

    private GameObject m_qiukeLvUp;

    private GameObject m_animalVSBtn;

    private GameObject m_killAnimalLabel;

    /// <summary>
    /// Reacts only to events for the local chair: joining one of two hard-coded servers enables and
    /// adds the forest party entry, and an experience change re-evaluates the quick level-up entry.
    /// </summary>
    public void gameInfoChanged(int chairID, GameInfoChangeTypeCode typCode, System.Object param)
    {
        switch (typCode)
        {
            case GameInfoChangeTypeCode.PlayerCome:
                {
                    //判断是否为自己的进入消息
                    GlobalDef.tagUserData data = (GlobalDef.tagUserData)param;

                    if (chairID == GameStatics.instance.mechairID)
                    {
                        //判断是否是森林会场
                        if (GameStatics.instance.serverInfo.wServerID == 7429 || GameStatics.instance.serverInfo.wServerID == 23225)
                        {
                            // The manager flag is set before the button is created; the create
                            // method guards against duplicates.
                            ForestPartyManager.instance.m_data.isEnable = true;
                            createForestPartyEnterBtn();
                        }
                    }

                    break;
                }
            case GameInfoChangeTypeCode.GameExpChanged:
                {
                    if (chairID == GameStatics.instance.mechairID)
                    {
                        // Called on every experience change; createQiukeLvUpEnterBtn decides
                        // whether to add the button, remove it or leave it.
                        createQiukeLvUpEnterBtn();
                    }

                    break;
                }
        }
    }

    /// <summary>
    /// Tests the mouse against a fixed screen-pixel rectangle, for example x 611 to 1024 and y 517
    /// to 591 in 1024x768 full screen; Input.mousePosition counts from the bottom-left, and other
    /// modes use y 477.
    /// </summary>
    public bool IsHover()
    {
        Rect rc;
        if (OptionCfg.instance.CurScreenMode == ScreenMode_E.FULL_SCREEN_1024_768)
        {
            rc = new Rect(611, 517, 413f, 74);
        }
        else
        {
            rc = new Rect(611, 477, 413f, 74);
        }

        return rc.Contains(Input.mousePosition);
    }

    void Awake()
    {
        m_instance = this;

        m_isPopup = true;
        m_isMoving = false;

        m_fpEnterBtn = null;

        m_index = 0;

        m_btnList = new List<GameObject>();

        m_aniMap = new Dictionary<GameObject, GameObject>();

        // Atlases are fetched before any widget is built because every create call below draws
        // from them.
        m_miscAtlas = SpriteAtlasManager.instance.getAtlas(GUIAtlasType.GUIAtlasType_Misc);
        m_popupBtnsAtlas = SpriteAtlasManager.instance.getAtlas(GUIAtlasType.GUIAtlasType_LobbyPopupBtns);
        m_activityAniAtlas = SpriteAtlasManager.instance.getAtlas(GUIAtlasType.GUIAtlasType_ActivityAni);

        m_qiukeLvUp = null;
        m_animalVSBtn = null;
        m_killAnimalLabel = null;


        // The container must exist first, since CreateNewActivityBtn parents its button to
        // m_btnListPanel.
        CreateContainterPanel();
        CreateActivityBtn();
        CreateNewActivityBtn();
    }

    // Use this for initialization
    void Start()
    {
        // Registration happens in Start, so events raised before Start are not received.
        GameStatics.instance.addGameInfoSubscriber(this);
    }

    // Update is called once per frame
    void Update()
    {
        PlayerInfo player = GameStatics.instance.getLocalPlayer();
        if ((player != null) && player.isVerifyAccount)
        {
            // Runs every frame for a verified account; DisableForestPartyEnterBtn returns at once
            // when the button is already gone.
            DisableForestPartyEnterBtn();
        }
        updateBtnListPopup();
    }

    /// <summary>
    /// Advances a slide by speed times deltaTime each frame; at 500 units per second and 60 frames
    /// that is about 8.3 units per frame. The target is checked before moving, so the panel can
    /// stop up to one step past m_moveTo.
    /// </summary>
    void updateBtnListPopup()
    {
        if (m_isMoving)
        {
            if (m_isPopup)
            {
                if (m_btnListPanel.transform.localPosition.x > m_moveTo.x)
                {
                    Vector3 post = new Vector3(m_MoveSpeed * Time.deltaTime, 0, 0);
                    m_draggablePanel.MoveRelative(post);
                }
                else
                {
                    // Extended position reached: show the right-pointing arrow and end the slide.
                    m_directionSprite = NGUIComponentFactory.createSprite<UISprite>(NGUIPanelObjects.s_rightPanel, "direction", m_popupBtnsAtlas, "right", new Vector3(33f, 43f, 1f), new Vector3(504.0342f, 173.202f, 20), UIWidget.Pivot.Center, false);

                    m_isMoving = false;
                }
            }
            else
            {
                if (m_btnListPanel.transform.localPosition.x < m_moveTo.x)
                {
                    Vector3 post = new Vector3(m_MoveSpeed * Time.deltaTime, 0, 0);
                    m_draggablePanel.MoveRelative(post);
                }
                else
                {
                    // Collapsed position reached: show the left-pointing arrow further left and
                    // end the slide.
                    m_directionSprite = NGUIComponentFactory.createSprite<UISprite>(NGUIPanelObjects.s_rightPanel, "direction", m_popupBtnsAtlas, "left", new Vector3(33f, 43f, 1f), new Vector3(433.8351f, 173.202f, 20), UIWidget.Pivot.Center, false);

                    m_isMoving = false;
                }
            }
        }
    }

    //容器Panel必须创建
    void CreateContainterPanel()
    {
        m_btnListPanel = NGUIComponentFactory.createPanel(NGUIPanelObjects.s_rightPanel, "btnListPanel",
                                                            new Vector3(0f, 168.1161f, 25f), false);
        // Stored in a shared static so other code can reach the strip.
        NGUIPanelObjects.s_activityBtnsPanel = m_btnListPanel;

        UIPanel activityPanel = m_btnListPanel.GetComponent<UIPanel>();
        activityPanel.clipping = UIDrawCall.Clipping.SoftClip;
        // Clip window of 910 by 120 centred on the panel; buttons outside it are faded out by soft
        // clipping.
        activityPanel.clipRange = new Vector4(0, 0, 910f, 120);
        activityPanel.clipSoftness = Vector2.one;

        //移动为相对的，因此必须从原点开始
        m_draggablePanel = m_btnListPanel.AddComponent<UIDraggablePanel>();
        // Zero y and z scale keep dragging to the x axis.
        m_draggablePanel.scale = new Vector3(1f, 0f, 0);
    }


    //左右移动
    void CreateActivityBtn()
    {
        // The toggle is parented to the right panel rather than the strip, so it stays put while
        // the strip slides; its width reuses the 63-unit slot spacing.
        GameObject activityBtn = NGUIComponentFactory.createImageButton(NGUIPanelObjects.s_rightPanel, "activityBtn", m_popupBtnsAtlas,
                                                                                "b_activityBtn1", "b_activityBtn2", "b_activityBtn3",
                                                                                new Vector3(BtnOffSetX, 64, 1f),
                                                                                new Vector3(468.5338f, 170.9241f, 21), null, null, true);
        ButtonBaseBehaviour_mono activityBtnSC = activityBtn.AddComponent<ButtonBaseBehaviour_mono>();
        // Each click flips direction: extending slides left at 500 units per second toward x 0,
        // collapsing slides right toward x 300. The old arrow is destroyed first, so no arrow
        // shows during the slide.
        activityBtnSC.clickHander = delegate(GameObject target)
        {
            m_isMoving = true;
            if (m_directionSprite != null) GameObject.Destroy(m_directionSprite);
            m_isPopup = !m_isPopup;
            if (m_isPopup)
            {
                m_MoveSpeed = -500;
                m_moveTo = new Vector3(0f, 168.1161f, 0f);
            }
            else
            {
                m_MoveSpeed = 500;
                m_moveTo = new Vector3(300f, 168.1161f, 0f);
            }
        };

        // The first arrow matches the extended state set in Awake.
        m_directionSprite = NGUIComponentFactory.createSprite<UISprite>(NGUIPanelObjects.s_rightPanel, "direction", m_popupBtnsAtlas, "right", new Vector3(33f, 43f, 1f), new Vector3(504.0342f, 173.202f, 20), UIWidget.Pivot.Center, false);
    }

    /// <summary>
    /// Called only from Awake, after the container exists, so this button takes slot 0 at x
    /// 406.5761.
    /// </summary>
    void CreateNewActivityBtn()
    {
        GameObject activityBtn = NGUIComponentFactory.createImageButton(m_btnListPanel, "activityBtn", m_popupBtnsAtlas,
                                        "newActivityBtn1", "newActivityBtn2", "newActivityBtn3",
                                        new Vector3(71f, 83, 1f),
                                        new Vector3(BtnStartX - BtnOffSetX * m_index, 0f, 20), null, null, true);
        ButtonBaseBehaviour_mono activityBtnSC = activityBtn.AddComponent<ButtonBaseBehaviour_mono>();
        activityBtnSC.clickHander = delegate(GameObject target)
        {
            GameObject ani = null;
            // A click destroys the attached animation, then toggles the activity window.
            if (m_aniMap.TryGetValue(target, out ani))
            {
                if (ani != null)
                {
                    GameObject.Destroy(ani);
                }
            }

            if (GameKernalObjects.s_guiImplMgr.m_activityWindow.isHide())
            {
                GameKernalObjects.s_guiImplMgr.m_activityWindow.show();
            }
            else
            {
                GameKernalObjects.s_guiImplMgr.m_activityWindow.hide();
            }
        };

        // The animation sits 10 units right of the button, at z 18 against the button's 20.
        GameObject aniSpr = NGUIComponentFactory.createSpriteAni(m_btnListPanel, "01", new Vector3(96, 105, 1f), new Vector3(activityBtn.transform.localPosition.x + 10, activityBtn.transform.localPosition.y, 18), m_activityAniAtlas, 6, true, UIWidget.Pivot.Center, false, UISpriteAnimation.AniMode.Sequence);

        m_aniMap.Add(activityBtn, aniSpr);

        m_index++;
        m_btnList.Add(activityBtn);
    }

    /// <summary>
    /// Returns early when the entry exists, so repeated join events create at most one.
    /// </summary>
    public void createForestPartyEnterBtn()
    {
        if (m_fpEnterBtn != null)
        {
            return;
        }

        Debug.Log("Log : ForestPartyBtn  Enter create ! Log 1006 --JDW");
        m_fpEnterBtn = NGUIComponentFactory.createImageButton(m_btnListPanel, "FpEnterBtn",
                                                             m_popupBtnsAtlas,
                                                             "forestPartyBtn1", "forestPartyBtn2", "forestPartyBtn3",
                                                             new Vector3(71f, 83, 1f),
                                                             new Vector3(BtnStartX - BtnOffSetX * m_index, 0f, 20), null, null, true);

        ButtonBaseBehaviour_mono ActivityBtnSC = m_fpEnterBtn.AddComponent<ButtonBaseBehaviour_mono>();
        ActivityBtnSC.clickHander = delegate(GameObject target)
        {
            // Entry is allowed only when the current drop item is none of the six listed types,
            // special energy is charging, Com.IS_INIT_DESKTOP is false and no lottery ticket is
            // being scratched; otherwise a tip asks the player to finish the current event.
            if (GameKernalObjects.s_pullpar.GetCurDropItem() != DropItemSubType.DropItemSubType_DoubleAttack_5
                && GameKernalObjects.s_pullpar.GetCurDropItem() != DropItemSubType.DropItemSubType_DoubleAttack_10
                && GameKernalObjects.s_pullpar.GetCurDropItem() != DropItemSubType.DropItemSubType_AutoAttack_10
                && GameKernalObjects.s_pullpar.GetCurDropItem() != DropItemSubType.DropItemSubType_AutoAttack_30
                && GameKernalObjects.s_pullpar.GetCurDropItem() != DropItemSubType.DropItemSubType_SuperCannon
                && GameKernalObjects.s_pullpar.GetCurDropItem() != DropItemSubType.DropItemSubType_Jackpot
                && SpecialEnergyManager.instance.GetCurState() == SpecialEnergyManager.State.CHARGING
                && Com.IS_INIT_DESKTOP == false
                && LotteryTicketBehaviour_mono.instance.IsScrapeing == false)
            {
                ForestPartyManager.instance.Enter();
            }
            else
            {
                //再结束当前活动再来试试
                MiscGUITips.instance.PleaseFinishCurEvent();
            }
        };

        // No animation is attached, so removeEnterBtn finds no map entry for this button.
        m_index++;
        m_btnList.Add(m_fpEnterBtn);
    }

    // 去除灵盈入口
    public void DisableForestPartyEnterBtn()
    {
        if (null != m_fpEnterBtn)
        {
            Debug.Log("Log : remove ForestPartyBtn  Enter ! Log 1007 --JDW");
            // The field is passed by ref, so it is cleared and the entry can be created again
            // later.
            removeEnterBtn(ref m_fpEnterBtn);
        }
    }

    /// <summary>
    /// Adds a button at the next slot that toggles the collect-flower window; no animation is
    /// attached.
    /// </summary>
    private void createColloctFlowerBtn()
    {
        Debug.Log("Log : ColloctFlowerBtn  Enter create ! Log 1000 --RKP");
        GameObject colloctFlowerBtn = NGUIComponentFactory.createImageButton(m_btnListPanel, "CfEnterBtn",
                                                                             m_popupBtnsAtlas,
                                                                             "collectStampBtn2", "collectStampBtn1", "collectStampBtn3",
                                                                             new Vector3(71f, 83, 1f),
                                                                             new Vector3(BtnStartX - BtnOffSetX * m_index, 0f, 20), null, null, true);
        ButtonBaseBehaviour_mono ActivityBtnSC = colloctFlowerBtn.AddComponent<ButtonBaseBehaviour_mono>();
        ActivityBtnSC.clickHander = delegate(GameObject target)
        {
            if (GameKernalObjects.s_guiImplMgr.m_colloctFlowerWindow.isHide())
            {
                GameKernalObjects.s_guiImplMgr.m_colloctFlowerWindow.show();
            }
            else
            {
                GameKernalObjects.s_guiImplMgr.m_colloctFlowerWindow.hide();
            }
        };

        m_index++;
        m_btnList.Add(colloctFlowerBtn);
    }


    /// <summary>
    /// Keeps the quick level-up entry present only below level 5. A missing player logs and
    /// returns, and a verified account leaves everything unchanged.
    /// </summary>
    private void createQiukeLvUpEnterBtn()
    {
        PlayerInfo player = GameStatics.instance.getLocalPlayer();
        // The level is 0 without a player, but that case returns below before it is used.
        int playerLv = (player != null) ? LevelConstraint.instance.getLevelByExp(player.gameExp) : 0;
        if (player != null)
        {
            if (player.isVerifyAccount)
            {
                return;
            }

            if ((playerLv >= 5) && (null != m_qiukeLvUp))
            {
                Debug.Log("Log : playerLv = " + playerLv + " : remove quickLvUpBtn Enter ! Log 1001 --RKP");
                removeEnterBtn(ref m_qiukeLvUp);
                return;
            }
        }
        else
        {
            Debug.Log("Log : QiukeLvUp : player = null ! Log 1008 --RKP");
            return;
        }
        // Example: experience that maps to level 3 with no entry creates one at the next slot;
        // reaching level 5 later removes it, and further experience changes do nothing.
        if ((null == m_qiukeLvUp) && (playerLv < 5))
        {
            Debug.Log("Log : playerLv = " + playerLv + " : quickLvUpBtn  Enter create !  Log 1002 --RKP");

            m_qiukeLvUp = NGUIComponentFactory.createImageButton(m_btnListPanel, "quickUpgradeBtn1",
                                                                             m_popupBtnsAtlas,
                                                                             "quickUpgradeBtn2", "quickUpgradeBtn1", "quickUpgradeBtn3",
                                                                             new Vector3(76f, 82, 1f),
                                                                             new Vector3(BtnStartX - BtnOffSetX * m_index, 0f, 20), null, null, true);
            ButtonBaseBehaviour_mono activityBtnSC = m_qiukeLvUp.AddComponent<ButtonBaseBehaviour_mono>();
            activityBtnSC.clickHander = delegate(GameObject target)
                {
                    GameObject ani = null;
                    if (m_aniMap.TryGetValue(target, out ani))
                    {
                        if (ani != null)
                        { GameObject.Destroy(ani); }
                    }

                    if (GameKernalObjects.s_guiImplMgr.m_quickLevelUpWindow.isHide())
                    {
                        // Opens the window through showView with view 1 rather than show.
                        GameKernalObjects.s_guiImplMgr.m_quickLevelUpWindow.showView(1);
                    }
                    else
                    {
                        GameKernalObjects.s_guiImplMgr.m_quickLevelUpWindow.hide();
                    }
                };


            GameObject aniSpr = NGUIComponentFactory.createSpriteAni(m_btnListPanel, "01", new Vector3(96, 105, 1f), new Vector3(m_qiukeLvUp.transform.localPosition.x + 10, m_qiukeLvUp.transform.localPosition.y, 18), m_activityAniAtlas, 6, true, UIWidget.Pivot.Center, false, UISpriteAnimation.AniMode.Sequence);
            m_aniMap.Add(m_qiukeLvUp, aniSpr);

            m_index++;
            m_btnList.Add(m_qiukeLvUp);
        }
    }


    /// <summary>
    /// Replaces the animal entry: any existing button and its kill-count label are removed first,
    /// so at most one exists.
    /// </summary>
    public void creatAnimalVSEnter(int headID)
    {
        if (null != m_animalVSBtn)
        {
            Debug.Log("Log : remove animalVSEnterBtn Enter ! Log 1004 --RKP");
            removeEnterBtn(ref m_animalVSBtn);
            if (null != m_killAnimalLabel)
            {
                GameObject.Destroy(m_killAnimalLabel);
                m_killAnimalLabel = null;
            }
        }
        Debug.Log("Log : animalVSEnterBtn Enter create , animalHeadID = " + headID + " ! Log 1003 --RKP");

        // Panda and horse heads get a labelled button that shows the kill count and opens an
        // external page; ID 0 gets a head-selection toggle without a label; any other ID logs an
        // error and leaves no animal entry.
        if (headID == (int)(GlobalDef.ANIMAL_HEAD_ID.PANDA))
        {
            m_animalVSBtn = NGUIComponentFactory.createImageButton(m_btnListPanel, "pandahead1",
                                                                             m_popupBtnsAtlas,
                                                                             "pandahead2", "pandahead1", "pandahead3",
                                                                             new Vector3(66f, 95, 1f),
                                                                             new Vector3(BtnStartX - BtnOffSetX * m_index, -12, 20), GlobalFont.font, string.Empty, true);

            ButtonBaseBehaviour_mono ActivityBtnSC = m_animalVSBtn.AddComponent<ButtonBaseBehaviour_mono>();
            ActivityBtnSC.clickHander = delegate(GameObject target)
            {
                Application.OpenURL("http://www.arcade-events.example/activities/CoinPusher/ForestTest/");
            };
            // The collider is cut to 66 by 66 and raised 13.74 units, so only the upper part of
            // the 66 by 95 image takes clicks.
            BoxCollider pandaBoxCollider = m_animalVSBtn.GetComponent<BoxCollider>();
            pandaBoxCollider.center = new Vector3(0, 13.74f, -0.1f);
            pandaBoxCollider.size = new Vector3(66f, 66, 0);
            // Uses the Label child made for the font passed above; the text starts with the NGUI
            // colour tag for yellow.
            m_killAnimalLabel = m_animalVSBtn.transform.FindChild("Label").gameObject;
            m_killAnimalLabel.transform.localPosition = new Vector3(0, -5, -1);
            m_killAnimalLabel.transform.localScale = new Vector3(20, 20, 1);
            m_killAnimalLabel.GetComponent<UILabel>().text = "[ffff00]" + GameStatics.instance.Killnum.ToString();

            m_index++;
            m_btnList.Add(m_animalVSBtn);
        }
        else if (headID == (int)(GlobalDef.ANIMAL_HEAD_ID.HORSE))
        {
            m_animalVSBtn = NGUIComponentFactory.createImageButton(m_btnListPanel, "horsehead1",
                                                                             m_popupBtnsAtlas,
                                                                             "horsehead2", "horsehead1", "horsehead3",
                                                                             new Vector3(66f, 95, 1f),
                                                                             new Vector3(BtnStartX - BtnOffSetX * m_index, -12, 20), GlobalFont.font, string.Empty, true);
            ButtonBaseBehaviour_mono ActivityBtnSC = m_animalVSBtn.AddComponent<ButtonBaseBehaviour_mono>();
            ActivityBtnSC.clickHander = delegate(GameObject target)
            {
                Application.OpenURL("http://www.arcade-events.example/activities/CoinPusher/ForestTest/");
            };
            BoxCollider horseBoxCollider = m_animalVSBtn.GetComponent<BoxCollider>();
            horseBoxCollider.center = new Vector3(0, 13.74f, -0.1f);
            horseBoxCollider.size = new Vector3(66f, 66, 0);
            m_killAnimalLabel = m_animalVSBtn.transform.FindChild("Label").gameObject;
            m_killAnimalLabel.transform.localPosition = new Vector3(0, -5, -1);
            m_killAnimalLabel.transform.localScale = new Vector3(20, 20, 1);
            m_killAnimalLabel.GetComponent<UILabel>().text = "[ffff00]" + GameStatics.instance.Killnum.ToString();
            m_index++;
            m_btnList.Add(m_animalVSBtn);
        }
        else if (headID == 0)
        {
            m_animalVSBtn = NGUIComponentFactory.createImageButton(m_btnListPanel, "pandaVsHorseBtn1",
                                                                            m_popupBtnsAtlas,
                                                                            "pandaVsHorseBtn2", "pandaVsHorseBtn1", "pandaVsHorseBtn3",
                                                                            new Vector3(66f, 95, 1f),
                                                                            new Vector3(BtnStartX - BtnOffSetX * m_index, -12, 20), null, null, true);
            ButtonBaseBehaviour_mono ActivityBtnSC = m_animalVSBtn.AddComponent<ButtonBaseBehaviour_mono>();
            ActivityBtnSC.clickHander = delegate(GameObject target)
            {
                if (GameKernalObjects.s_guiImplMgr.m_SelectedHeadWindow.isHide())
                {
                    GameKernalObjects.s_guiImplMgr.m_SelectedHeadWindow.show();
                }
                else
                {
                    GameKernalObjects.s_guiImplMgr.m_SelectedHeadWindow.hide();
                }
            };
            BoxCollider pandaBoxCollider = m_animalVSBtn.GetComponent<BoxCollider>();
            pandaBoxCollider.center = new Vector3(0, 13.74f, -0.1f);
            pandaBoxCollider.size = new Vector3(66f, 66, 0);
            m_index++;
            m_btnList.Add(m_animalVSBtn);
        }
        else
        {
            Debug.LogError("Eorror: AnimalVSEnterBtn : invalid ID ! Error 1005 --RKP");
            return;
        }
    }

    /// <summary>
    /// Does nothing until a panda or horse entry with its label exists.
    /// </summary>
    public void setKillAnimalNums(int nums)
    {
        if (null == m_killAnimalLabel)
        {
            return;
        }
        m_killAnimalLabel.GetComponent<UILabel>().text = "[ffff00]" + nums.ToString();
    }

    /// <summary>
    /// Acts only when the button is in m_btnList; the ref parameter lets it null the caller's
    /// field.
    /// </summary>
    public void removeEnterBtn(ref GameObject button)
    {
        if (null == button)
        {
            return;
        }
        if (m_btnList.Remove(button))
        {
            Debug.Log("Log : removeEnterBtn name = " + button.name + "! Log 1009 --RKP");
            GameObject ani = null;
            if (m_aniMap.TryGetValue(button, out ani))
            {
                if (ani != null)
                {
                    m_aniMap.Remove(button);
                    GameObject.Destroy(ani);
                }
            }
            GameObject.Destroy(button);
            button = null;

            // Re-packs the remaining buttons by list order, keeping y and z: removing B from A, B,
            // C moves C from slot 2 (x 280.58) to slot 1 (x 343.58).
            for (int i = 0; i < m_btnList.Count; i++)
            {
                m_btnList[i].transform.localPosition = new Vector3(BtnStartX - BtnOffSetX * i, m_btnList[i].transform.localPosition.y, m_btnList[i].transform.localPosition.z);
            }

            // The next created button goes right after the last remaining one.
            m_index = m_btnList.Count;
        }
    }

    public static ActivityPopupBtnList_mono instance
    {
        get
        {
            return m_instance;
        }
    }
}
