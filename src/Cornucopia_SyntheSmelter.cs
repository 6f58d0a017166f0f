/*
 * Builds and runs a synthesis window: a scrollable strip of six material counts, one button per
 * category, a formula view, a synthesize button and pop-up panels for shortfalls and results. A
 * synthesize click checks the player's materials against the current item's formula, pays them
 * locally and sends the formula id to the remote connection. A success id is then passed to
 * ShowSyntheSuccess, which shows the result panel whose confirm re-enables the button. Two static
 * flags hold the wait and result states, block category switching while a result is open, and are
 * cleared by that confirm or by onHide. GameObjectTab shows one of a set of objects at a time, and
 * ItemPopupTip is a small title-and-description pop-up for a material.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class Cornucopia_SyntheSmelter : GameBehaviour
{
    /// <summary>
    /// Values run in button order, and CNT is the count used to build one category button each; a
    /// button's index is what goes into m_curCategory and SyntheSmelterItemsManager.GetCategory.
    /// </summary>
    public enum Category_E
    {
        PhoneCard= 0,
        SyntheDiamond,
        UpdateCard,
        CNT
    }
    private UIAtlas        m_syntheAtlas;
    /// <summary>
    /// Indexed in step with goodItemIds in createSyntheMaterials and with the order gameInfoChanged
    /// writes counts, so reordering one list without the others mismatches icons, tooltip types and
    /// numbers.
    /// </summary>
    private string []m_syntheMatNames = {"greBaoZhuIcon","yelBaoZhuIcon","redBaoZhuIcon","suiPian10","suiPian50","suiPian100"};
    /// <summary>
    /// Count labels added in createSyntheMaterials in material order (green, yellow, red stone,
    /// then the three chips); gameInfoChanged needs all six present.
    /// </summary>
    private List<UILabel>  m_syntheMatsLabs;
    /// <summary>
    /// Category buttons in Category_E order, searched by the click handler to find the clicked
    /// button's index.
    /// </summary>
    private List<GameObject> m_syntheBtnGroup;

    private SyntheSmelterItemsShow m_ssItemShow;
    private UIPanel m_scrollPanel;
    private GameObject m_enoughNotPanel;
    /// <summary>
    /// Current Category_E index; it changes only through a category button click made while no
    /// result panel is shown.
    /// </summary>
    private int m_curCategory;
    private UIImageButton m_syntheBtn;

    private GameObject m_resultPanel;
    private GameObject m_helpPanel;
    private GameObject m_turnLeftBtn;
    private GameObject m_turnRightBtn;

    /// <summary>
    /// Item from the last successful synthesis, read later by the tween-finish callback and by the
    /// result panel's confirm handler.
    /// </summary>
    private SyntheSmelterItem m_gotItem;
    
    private UIDraggablePanel  m_draggablePanel;

    /// <summary>
    /// Maps each material icon object to its item type so the hover handler can look up which tip
    /// to show.
    /// </summary>
    private Dictionary<GameObject,ClientItem_E>  m_goToItemTypeMap;
    private UISyntheElementTips m_syntheEleTips;

    /// <summary>
    /// True while a result panel is on screen; the category buttons ignore clicks while it is set.
    /// </summary>
    private static bool s_isShowSyntheRet;
    // Set from the request until the result's confirm or the window's hide; redraws keep the button off meanwhile.
    private static bool s_isWaitSyntheRet;
    
    /// <summary>
    /// Writes the six counts into their labels by fixed index and has the item display redraw the
    /// current formula. The cast throws if param is any type other than SyntheElementsData.
    /// </summary>
    public void gameInfoChanged(object param)
    {
        Com.Assert(param != null,"param == null");
        SyntheElementsData data = (SyntheElementsData)param;

        m_syntheMatsLabs[0].text = data.GreenStoneNum.ToString();
        m_syntheMatsLabs[1].text = data.YellowStoneNum.ToString();
        m_syntheMatsLabs[2].text = data.RedStoneNum.ToString();

        m_syntheMatsLabs[3].text = data.CardChip10.ToString();
        m_syntheMatsLabs[4].text = data.CardChip50.ToString();
        m_syntheMatsLabs[5].text = data.CardChip100.ToString();

        if (m_ssItemShow != null)
        {
            m_ssItemShow.showCurItemFormula();
        }
    }

    /// <summary>
    /// The result panel is destroyed here without going through its confirm handler, so the
    /// synthesize button is re-enabled and the result flags cleared explicitly. Otherwise the
    /// button would stay disabled from the last request and the category buttons blocked.
    /// </summary>
    public void onHide()
    {
        s_isShowSyntheRet = false;
        s_isWaitSyntheRet = false;
        if (m_resultPanel != null)
        {
            UnityEngine.Object.Destroy(m_resultPanel);
            UnityUtils.SetImageButtonValid(m_syntheBtn, "syntheBtn02", "syntheBtn01", "syntheBtn03");
            m_syntheBtn.gameObject.collider.enabled = true;
        }

        if (m_helpPanel != null)
        {
            m_helpPanel.SetActive(false);
        }

        m_ssItemShow.onHide();
    }

    public static bool IsShowSyntheRet()
    {
        return s_isShowSyntheRet;
    }

    public static bool IsWaitSyntheRet()
    {
        return s_isWaitSyntheRet;
    }
    
    /// <summary>
    /// Looks up the item by id; an unknown id leaves the window as it was, so the synthesize button
    /// stays disabled and the wait flag stays set.
    /// </summary>
    public void ShowSyntheSuccess(int id)
    {
        m_gotItem = SyntheSmelterItemsManager.GetItemById(id);

        // For CardChip-type results the matching local count is raised by one at once; a
        // SyntheticID that matches none of the six cases changes nothing.
        if (m_gotItem != null && m_gotItem.SyntheticIsProp == (int)ClientItemsManager.ItemType_E.CardChip)
        {
            PlayerInfo player = m_gameStatistic.getLocalPlayer();

            if (player != null)
            {
                switch ((ClientItem_E) m_gotItem.SyntheticID)
                {
                    case ClientItem_E.GreenStone:
                        player.CurSyntheElementsData.GreenStoneNum += 1;
                        break;
                    case ClientItem_E.YellowStone:
                        player.CurSyntheElementsData.YellowStoneNum += 1;
                        break;
                    case ClientItem_E.RedStone:
                        player.CurSyntheElementsData.RedStoneNum += 1;
                        break;

                    case  ClientItem_E.CardChip10:
                        player.CurSyntheElementsData.CardChip10 += 1;
                        break;
                    case ClientItem_E.CardChip50:
                        player.CurSyntheElementsData.CardChip50 += 1;
                        break;
                    case ClientItem_E.CardChip100:
                        player.CurSyntheElementsData.CardChip100 += 1;
                        break;
                    
                    default:
                        break;
                }
            }
        }

        if (m_gotItem != null)
        {
            // Only one result panel exists at a time, so any earlier one is destroyed before a new
            // one is created.
            if (m_resultPanel != null)
            {
                UnityEngine.Object.Destroy(m_resultPanel);
            }
            s_isShowSyntheRet = true;
            AudioManager.instance.PlayAudio("hechengchenggong.ogg");
            // The panel grows from a tenth of its size to full size over half a second, and when
            // the tween finishes onFinishedTs adds its sprite animation.
            m_resultPanel = NGUIComponentFactory.createPanel(gameObject,"synthSccuessPanel",new Vector3(61.07397f,-19.41599f,-16.5f), false);
            TweenScale ts = m_resultPanel.AddComponent<TweenScale>();
            ts.from = new Vector3(0.1f,0.1f,0.1f);
            ts.to = new Vector3(1f,1f,1f);
            ts.onFinishedAndDisabled = onFinishedTs;
            ts.duration = 0.5f;
            
            string bgName = "congratulationBg01";
            Vector3 iconPos = new Vector3(-3f,34.11599f,0f);
            Vector3 iconNamePos = new Vector3(3.128002f, -49.09201f, -1f);
            // Toy results swap to the second background and move the icon up and its name label
            // down to fit it.
            if (m_gotItem.SyntheticIsProp == (int) ClientItemsManager.ItemType_E.Toy)
            {
                iconPos = new Vector3(-2.768002f, 43.78796f, 0f);
                iconNamePos = new Vector3(0f, -19.37599f, -1f);
                bgName = "congratulationBg02";
            }

            // Formula ids 801, 802 and 803 get a lower icon, and the check below gives them no
            // name label.
            if (m_gotItem.FormulaId == 801 || m_gotItem.FormulaId == 802 || m_gotItem.FormulaId == 803 )
            {
                iconPos.y = 25.39643f;
            }
            
            NGUIComponentFactory.createSprite<UISprite>(m_resultPanel, "background",
                                                        m_syntheAtlas, bgName, new Vector3(0, 0, 0), 
                                                        UIWidget.Pivot.Center, true);
            
            NGUIComponentFactory.createSprite<UISprite>(m_resultPanel, "itemSprite",
                                    m_syntheAtlas, m_gotItem.SpriteName, iconPos, UIWidget.Pivot.Center, true);

            if (m_gotItem.FormulaId != 801 && m_gotItem.FormulaId != 802 && m_gotItem.FormulaId != 803)
            {
                GameObject maxLabel =
                    NGUIComponentFactory.createLabel(m_resultPanel, "itemName", GlobalFont.font, iconNamePos,
                                                     0, UIWidget.Pivot.Center, 20, 0xffffff00u, UILabel.Effect.None,
                                                     0xff484848u);

                maxLabel.GetComponent<UILabel>().text = m_gotItem.Name;
            }
            
            GameObject confirmbtn = NGUIComponentFactory.createButton(m_resultPanel, "confirmBtn",
                                                       GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas,
                                                       "confirmBtn", new Vector3(93f, 41f,1),
                                                       new Vector3(0, -99.34025f, -2), false);

            ButtonBaseBehaviour_mono confirmBtnBb = confirmbtn.AddComponent<ButtonBaseBehaviour_mono>();
            // Clears both flags and destroys the panel. For formulas 804, 805 and 806 the button
            // comes back only if the matching count is above zero. For example, after 804 with
            // sharkNum at 0 the button stays off until onHide re-enables it. All other formulas
            // always re-enable it.
            confirmBtnBb.clickHander = delegate(GameObject target) 
            {
                s_isShowSyntheRet = false;
                s_isWaitSyntheRet = false;
                if (m_resultPanel != null)
                {
                    UnityEngine.Object.Destroy(m_resultPanel);
                    PlayerInfo player = m_gameStatistic.getLocalPlayer();

                    if (m_gotItem.FormulaId == 804)
                    {
                        if (player != null && player.CurSyntheElementsData.sharkNum > 0)
                        {
                            UnityUtils.SetImageButtonValid(m_syntheBtn, "syntheBtn02", "syntheBtn01", "syntheBtn03");
                            m_syntheBtn.gameObject.collider.enabled = true;
                        }
                    }
                    else if (m_gotItem.FormulaId == 805)
                    {
                        if (player != null && player.CurSyntheElementsData.lanternFishNum > 0)
                        {
                            UnityUtils.SetImageButtonValid(m_syntheBtn, "syntheBtn02", "syntheBtn01", "syntheBtn03");
                            m_syntheBtn.gameObject.collider.enabled = true;
                        }
                    }
                    else if (m_gotItem.FormulaId == 806)
                    {
                        if (player != null && player.CurSyntheElementsData.batFishNum > 0)
                        {
                            UnityUtils.SetImageButtonValid(m_syntheBtn, "syntheBtn02", "syntheBtn01", "syntheBtn03");
                            m_syntheBtn.gameObject.collider.enabled = true;
                        }
                    }
                    else
                    {
                        UnityUtils.SetImageButtonValid(m_syntheBtn, "syntheBtn02", "syntheBtn01", "syntheBtn03");
                        m_syntheBtn.gameObject.collider.enabled = true;
                    }
                }
            };

            // Because && binds tighter than ||, this matches ids 401 to 404, plus 411, 412 and
            // 421. When no share entry comes back the method returns, and the panel already built
            // stays as it is.
            if (m_gotItem.FormulaId >= 401 && m_gotItem.FormulaId <= 404 
                || m_gotItem.FormulaId == 411 || m_gotItem.FormulaId == 412 || m_gotItem.FormulaId == 421 )
            {
                GameObject weiboButton = WeiboShare_mono.instance.createWeiboEntry(m_resultPanel, new Vector3(100,-95, -1), new Vector3(53.2f,57.4f,1));
                if (weiboButton == null)
                {
                    return;
                }
                
                ButtonBaseBehaviour_mono umb = weiboButton.GetComponent<ButtonBaseBehaviour_mono>();
                umb.clickHander = delegate(GameObject target) 
                {
                    Weibo.instance.type = 7;
                };
            }
        }

    }
    
    /// <summary>
    /// Passes a toy count refresh on to the item display, if one exists.
    /// </summary>
    public void UpdateToyNum()
    {
        if (m_ssItemShow != null)
        {
            m_ssItemShow.UpdateFishNum();
        }
    }
    
    /// <summary>
    /// Plays a one-shot sprite animation over the result panel and destroys it after one second.
    /// CardChip results use atlas 2026 with a count of 10 and a smaller, raised frame; all others
    /// use atlas 2025 with 18.
    /// </summary>
    private void onFinishedTs(UITweener tween)
    {
        if (m_gotItem != null)
        {
            UIAtlas atlas = SpriteAtlasManager.instance.getAtlas(2025);
            int num = 18;
            Vector3 vec = new Vector3(0f, 0f, -17f);
            Vector3 scale = new Vector3(300, 320, 1);
            if (m_gotItem.SyntheticIsProp == (int) ClientItemsManager.ItemType_E.CardChip)
            {
                atlas = SpriteAtlasManager.instance.getAtlas(2026);
                num = 10;
                vec = new Vector3(0f, 14f, -17f);
                scale = new Vector3(256, 233, 1);
            }
            GameObject spriteAni = NGUIComponentFactory.createSpriteAni(m_resultPanel, "01",scale, vec, atlas, num, false, UIWidget.Pivot.Center);
            UnityEngine.Object.Destroy(spriteAni, 1.0f);
        }
    }
    /// <summary>
    /// Order matters: the material lists, the tips, the item display and the atlas must exist
    /// before the create methods use them. The static result flag is reset here because it outlives
    /// a destroyed window. The window opens on category 0 at index 0.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        m_syntheMatsLabs = new List<UILabel>();
        m_syntheBtnGroup = new List<GameObject>();
        m_goToItemTypeMap = new Dictionary<GameObject, ClientItem_E>();
        m_syntheEleTips = new UISyntheElementTips(gameObject);
        
        m_ssItemShow = new SyntheSmelterItemsShow(gameObject);
        m_syntheAtlas = SpriteAtlasManager.instance.getAtlas((int)ResFile.ATLAS.RES_SYNTHE_1);

        createHelp();
        createFormulaField();
        createSyntheMaterials();
        createBtnGroup();
        createSyntheBtn();

        m_curCategory = 0;
        s_isShowSyntheRet = false;
        m_ssItemShow.StartShow(SyntheSmelterItemsManager.GetCategory(m_curCategory),0);
    }

    /// <summary>
    /// The help panel starts hidden. Its close button hides it, and a question-mark button parented
    /// to the window itself toggles it, so that button stays visible while the panel is hidden.
    /// </summary>
    private void createHelp()
    {
        m_helpPanel = NGUIComponentFactory.createPanel(gameObject, "helpPanel",
                                                       new Vector3(71.96782f,33.216f,-15.73999f), false);
        NGUIComponentFactory.createSprite<UISprite>(m_helpPanel, "syntheHelp",
                                                    m_syntheAtlas, "syntheHelp", new Vector3(392,392, 1), 
                                                   new Vector3(0, 0, -1),  UIWidget.Pivot.Center, false);

        GameObject helpCloseBtn= NGUIComponentFactory.createButton(m_helpPanel, "helpCloseBtn",
                                                            GameKernalObjects.s_guiImplMgr.m_commonUIAtlas,
                                                            "btnClose", new Vector3(26,27, 1), 
                                                            new Vector3(172.6017f, 175.6157f, -1.1f), false);

        ButtonBaseBehaviour_mono bb = helpCloseBtn.AddComponent<ButtonBaseBehaviour_mono>();
        bb.clickHander = delegate(GameObject target) 
        {
            m_helpPanel.SetActive(false);
        };

        UIAtlas suipianAtlas = SpriteAtlasManager.instance.getAtlas((int)ResFile.ATLAS.RES_ITEM_SUIPIAN);
        GameObject helpSwitch = NGUIComponentFactory.createButton(gameObject, "helpBtn",
                                                suipianAtlas, "questionMark2", new Vector3(35, 36, 1),
                                                new Vector3(220.0561f,243.5841f,-1f), false);
        ButtonBaseBehaviour_mono hbb = helpSwitch.AddComponent<ButtonBaseBehaviour_mono>();
        hbb.clickHander = delegate(GameObject target) 
        {
            m_helpPanel.SetActive(!m_helpPanel.activeSelf);
        };

        m_helpPanel.SetActive(false);
    }

    private void createSyntheMaterials()
    {
        NGUIComponentFactory.createSprite<UISprite>(gameObject, "syntheElements", m_syntheAtlas, "syntheElements", new Vector3(0,146.92f, 0), UIWidget.Pivot.Center, true);
        // A soft-clipped panel becomes a horizontal scroller, since the (1,0,0) drag scale allows
        // movement along x only. The clip centre is (35.2, 148.9) and its size is 360 by 75.3.
        GameObject go = NGUIComponentFactory.createPanel(gameObject, "rankScrollPanel", new Vector3(0, 0, -0.5f), false);
      
        m_scrollPanel = go.GetComponent<UIPanel>();
        m_scrollPanel.clipping = UIDrawCall.Clipping.SoftClip;
        m_draggablePanel = m_scrollPanel.gameObject.AddComponent<UIDraggablePanel>();
        m_draggablePanel.scale = new Vector3(1, 0, 0);
        m_scrollPanel.clipRange = new Vector4(35.2f,148.9f,360f,75.3f);
        m_scrollPanel.clipSoftness = new Vector2(1,1);

        UIAtlas maskAtlas = SpriteAtlasManager.instance.getAtlas((int)ResFile.ATLAS.RES_ITEM_SUIPIAN);

        // A fully transparent sprite with a trigger collider covers the strip, so dragging on the
        // gaps between icons also scrolls it.
        GameObject dropContent = NGUIComponentFactory.createSprite<UISprite>(m_scrollPanel.gameObject, "dropContent", 
                                                       maskAtlas, "alphaMask", new Vector3(359.6f,70f,1), new Vector3(35.06495f,146.92f,0),
                                                         UIWidget.Pivot.Center, false);

        dropContent.GetComponent<UISprite>().alpha = 0f;
        dropContent.AddComponent<BoxCollider>().isTrigger = true;
        UIDragPanelContents dragContent = dropContent.AddComponent<UIDragPanelContents>();
        dragContent.draggablePanel = m_draggablePanel;

        int[] goodItemIds = { 101, 102, 103, 201, 202, 203 };

        // Icons sit 120 apart at x = -90 + 120i, so i=0 is at -90 and i=5 at 510, past the
        // 360-wide clip, and only part of the row shows at once. Counts sit at x = -40 + 120i, y
        // 134, with names at y 154.
        for (int i = 0; i < goodItemIds.Length; i++)
        {
            NGUIComponentFactory.createSprite<UISprite>(m_scrollPanel.gameObject, "syntheMask", 
                m_syntheAtlas, "syntheMask",
                new Vector3(48f, 48f, 1), new Vector3(-90f + i * 120f,146.92f, -1f), UIWidget.Pivot.Center, false);

            GameObject syntheMat = NGUIComponentFactory.createSprite<UISprite>(m_scrollPanel.gameObject, "syntheMat" + i,
                m_syntheAtlas, m_syntheMatNames[i], 
                new Vector3(41f, 41f, 1), new Vector3(-90f + i * 120f,146.92f, -1f), UIWidget.Pivot.Center, false);

            syntheMat.AddComponent<BoxCollider>().isTrigger = true;

            UIDragPanelContents umDragHander = syntheMat.AddComponent<UIDragPanelContents>();

            umDragHander.draggablePanel = m_draggablePanel;

            ButtonBaseBehaviour_mono button = syntheMat.AddComponent<ButtonBaseBehaviour_mono>();

            m_goToItemTypeMap.Add(syntheMat,(ClientItem_E)goodItemIds[i]);
            button.hoverOver = delegate(GameObject target)
            {
                // Icons whose world x lies outside -0.5 to 0.6 show no tip; this keeps tips to
                // icons near the visible strip rather than ones scrolled out of view.
                if (syntheMat.transform.position.x < -0.5f) 
                {
                    return;
                }
                if (syntheMat.transform.position.x > 0.6f)
                {
                    return;
                }
                ClientItem_E type;
                if (m_goToItemTypeMap.TryGetValue(target, out type))
                {
                    m_syntheEleTips.Show(target, type);
                }
            };


            button.hoverOut = delegate(GameObject target)
            {
                m_syntheEleTips.Hide(target);
            };
            
            GameObject label = NGUIComponentFactory.createLabel(m_scrollPanel.gameObject, "num" + i, GlobalFont.font,
                                                                new Vector3(-40 +(i * 120),134f, -3), 
                                                                0, UIWidget.Pivot.Center, 17,
                                                                0xffffff00u, UILabel.Effect.None, 0xff484848u);
            
            UILabel labelComp = label.GetComponent<UILabel>();
            // Labels are appended in loop order, so m_syntheMatsLabs[i] belongs to material i.
            m_syntheMatsLabs.Add(labelComp);

            label = NGUIComponentFactory.createLabel(m_scrollPanel.gameObject, "name" + i, GlobalFont.font,
                                    new Vector3(-40 +(i * 120),154f, -3), 
                                      0, UIWidget.Pivot.Center, 17, 0xffffff00u, UILabel.Effect.None, 0xff484848u);

            labelComp = label.GetComponent<UILabel>();
            labelComp.text = ClientItemsManager.GetClientItemName(goodItemIds[i]);
        }

        // Runs after all icons exist, so the drag bounds cover the full row.
        m_draggablePanel.ResetPosition();

        createTurnPageBtn();
    }

    /// <summary>
    /// Each click moves the strip one icon slot of 120. A move is allowed while the local x is
    /// still inside -498 or 210, so the strip can end up to one step past that bound.
    /// </summary>
    private void createTurnPageBtn()
    {
        UIAtlas atlasbase = SpriteAtlasManager.instance.getAtlas((int)ResFile.ATLAS.RES_NEWBUTTON_1);
        
        m_turnLeftBtn = NGUIComponentFactory.createButton(gameObject, "leftBtn", atlasbase,
            "leftBtn02", new Vector3(31f,37f,1),
            new Vector3(-167.1242f,148.464f,-10), true);

        m_turnLeftBtn.AddComponent<ButtonBaseBehaviour_mono>().clickHander = delegate (GameObject target)
        {
            if (m_draggablePanel.gameObject.transform.localPosition.x > -498)
            {
                m_draggablePanel.MoveRelative(new Vector3(-120,0,0));
            }
        };

        m_turnRightBtn = NGUIComponentFactory.createButton(gameObject, "rightBtn", atlasbase,
            "rightBtn02", new Vector3(31f,37f,1), new Vector3(233.2171f,148.464f,-10), true);

        m_turnRightBtn.AddComponent<ButtonBaseBehaviour_mono>().clickHander = delegate (GameObject target)
        {
            if (m_draggablePanel.gameObject.transform.localPosition.x < 210)
            {
                m_draggablePanel.MoveRelative(new Vector3(120,0,0));
            }
        };
    }

    private void createBtnGroup()
    {
        string[] btnSprites = {"phoneCardBtn", "phoneCardBtn02", "phoneCardBtn01","phoneCardBtn03",
                               "diamondSyntheBtn", "diamondBtn02", "diamondBtn01","diamondBtn03",
                               "updateBtn", "updateBtn02", "updateBtn01","updateBtn03"};
        // btnSprites holds four entries per category: the name, then three state sprites. For
        // example, i=1 uses entries 4 to 7 ("diamondSyntheBtn", "diamondBtn02", "diamondBtn01",
        // "diamondBtn03"). Buttons stack downward 40 units apart.
        for (int i = 0; i < (int)Category_E.CNT; i++)
        {
            GameObject btn = NGUIComponentFactory.createImageButton(this.gameObject, btnSprites[i * 4],
                                            m_syntheAtlas, btnSprites[1 + i * 4],
                                            btnSprites[2 + i * 4], btnSprites[3 + i * 4],
                                            new Vector3(110,37,1),new Vector3(-189.144f,95.48579f - i * 40f,-1f));

            m_syntheBtnGroup.Add(btn);

            // The handler finds its own index by comparing target with the list. It restarts the
            // item display only when the category actually changes, and does nothing while a
            // result is shown.
            btn.AddComponent<ButtonBaseBehaviour_mono>().clickHander = delegate(GameObject target) 
            {
                if (s_isShowSyntheRet)
                {
                    return;
                }
                for (int j = 0; j < m_syntheBtnGroup.Count; j++)
                {
                    if (m_syntheBtnGroup[j] == target)
                    {
                        if (m_curCategory != j)
                        {
                            m_curCategory = j;
                            m_ssItemShow.StartShow(SyntheSmelterItemsManager.GetCategory(m_curCategory), 0);
                        }
                        break;
                    }
                }
            };
        }
    }

    /// <summary>
    /// The three sprite names given here are the same ones the re-enable calls pass to
    /// SetImageButtonValid, so they must change together.
    /// </summary>
    private void createSyntheBtn()
    {
        m_syntheBtn = NGUIComponentFactory.createImageButton(gameObject, "syntheBtn",
                                                             m_syntheAtlas, "syntheBtn02",
                                                             "syntheBtn01", "syntheBtn03",
                                                             new Vector3(101,44,1),new Vector3(89.22617f,-197.6103f,-2f)).
                                                             GetComponent<UIImageButton>();
        m_syntheBtn.gameObject.AddComponent<ButtonBaseBehaviour_mono>().clickHander = onClickSyntheBtn;

        UIImageButton perfectSyntheBtn = NGUIComponentFactory.createImageButton(this.gameObject, "perfectSyntheBtn",
                                                               m_syntheAtlas, "perfectSyntheBtn02", "perfectSyntheBtn01",
                                                               "perfectSyntheBtn03",
                                                               new Vector3(101,44,1),new Vector3(192.4543f,-
                                                                                                 197.6103f,-2f)).
                                                               GetComponent<UIImageButton>();
        perfectSyntheBtn.gameObject.AddComponent<ButtonBaseBehaviour_mono>().clickHander = delegate(GameObject target) 
        {
        };

        // The perfect-synthesis button is greyed out as soon as it is created.
        UnityUtils.SetImageButtonInvalid(perfectSyntheBtn,"perfectSyntheBtn04");
    }

    private void createFormulaField()
    {
        NGUIComponentFactory.createSprite<UISprite>(gameObject,
                                                    "formula", 
                                                    m_syntheAtlas, "gongShi", new Vector3(373f, 337f, 1),
                                                    new Vector3(61.77597f, -59.46809f,0), UIWidget.Pivot.Center, false);

        GameObject probabilityLab = NGUIComponentFactory.createLabel(gameObject, "probabilityLab", GlobalFont.font,
                                                            new Vector3(-3.459998f,-197.2199f,-2f), 0,
                                                                     UIWidget.Pivot.Center, 22, 0xffffffffu,
                                                                     UILabel.Effect.None, 0xff484848u);
        UILabel label = probabilityLab.GetComponent<UILabel>();
        // The probability label is fixed text that nothing else updates.
        label.text = "100%";
    }
    
    /// <summary>
    /// With no current item nothing happens. A null or empty element list shows the error pop-up
    /// instead.
    /// </summary>
    private void onClickSyntheBtn(GameObject target)
    {
        SyntheSmelterItem item = m_ssItemShow.GetCurSyntheSmelterItem();
        SyntheElementsData elements = m_gameStatistic.getLocalPlayer().CurSyntheElementsData;
        bool isEnough = true;
        if (item != null)
        {
            List<SyntheSmelterElement> elems = item.GetElements();
            if(elems == null)
            {
                isEnough = false;
                showNotEnoughMat("[c0a166]合成出错！");
                return;
            }
            if(elems.Count == 0)
            {
                isEnough = false;
                showNotEnoughMat("[c0a166]合成出错！");
                return;
            }
            int numNeed = 0;
            string result = "[c0a166]合成材料不足,\n还需补齐以下材料:";
            // The loop does not stop at the first shortfall, so the message lists every missing
            // material with the extra amount IsEnough reports in numNeed.
            for (int i = 0; i < elems.Count; i++)
            {
                if (!elements.IsEnough(elems[i].Id,elems[i].Count,out numNeed))
                {
                    isEnough = false;
                    result +="\n[c0a166]" + ClientItemsManager.GetClientItemName(elems[i].Id) + " * [ff0000]"+ numNeed;
                }
            }
            if (isEnough) 
            {
                // Disabling both the sprite and the collider blocks a second click from sending
                // again. Materials are paid locally before the formula id is sent, and the wait
                // flag stays set until the result is confirmed or the window hides.
                UnityUtils.SetImageButtonInvalid(m_syntheBtn, "syntheBtn04");
                m_syntheBtn.gameObject.collider.enabled = false;
                s_isWaitSyntheRet = true;
                elements.Pay(item);
                IPCPackageWritter pkg = new IPCPackageWritter((int)ProtocalModuleId_E.PKM_USER, (int)ProtocalCommand_E.PTC_PKG_LIV_USERSYNTHE);
                UnityEngine.Debug.LogWarning("formula id: " + item.FormulaId);
                pkg.write(item.FormulaId);
                GameKernalObjects.remoteConnection.sendRemotePackage(pkg);
            }
            else 
            {
                showNotEnoughMat(result);
                return;
            }
        }
    }

    /// <summary>
    /// Only one shortfall pop-up exists at a time, and messages that arrive while it is open are
    /// dropped. Its confirm destroys it, and a destroyed Unity object compares equal to null, so a
    /// later call can create a fresh one.
    /// </summary>
    private void showNotEnoughMat(string result)
    {
        if (m_enoughNotPanel != null)
        {
            return;
        }

        m_enoughNotPanel = NGUIComponentFactory.createPanel(gameObject, "enoughNotPanel",
                                                            new Vector3(63.17997f,8.424005f,-16.8f), false);
    
        
        // The pop-up grows from a tenth of its size to full size over 0.2 seconds.
        TweenScale ts = m_enoughNotPanel.AddComponent<TweenScale>();
        ts.from = new Vector3(0.1f, 0.1f, 0.1f);
        ts.to = new Vector3(1, 1, 1);
        ts.duration = 0.2f;
        
        NGUIComponentFactory.createSprite<UISprite>(m_enoughNotPanel, "notEnough", m_syntheAtlas, "notEnough", 
                                                    new Vector3(0, 0, -0.5f),  UIWidget.Pivot.Center, true);
            
        GameObject confirmbtn = NGUIComponentFactory.createButton(m_enoughNotPanel, "confirmBtn",
                                                  GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas,
                                                  "confirmBtn", new Vector3(93f, 41f,1),
                                                  new Vector3(0, -71.2602f, -2f), false);

        ButtonBaseBehaviour_mono confirmBtnBb = confirmbtn.AddComponent<ButtonBaseBehaviour_mono>();
        confirmBtnBb.clickHander = delegate(GameObject target) 
        {
            if (m_enoughNotPanel != null)
            {
                UnityEngine.Object.Destroy(m_enoughNotPanel);
            }
        };

        // Two labels share the name "needMat": a fixed larger header and, below it, the message
        // passed in.
        GameObject maxLabel = NGUIComponentFactory.createLabel(m_enoughNotPanel, "needMat", GlobalFont.font,
                        new Vector3(0, 65.3558f, -1), 0, UIWidget.Pivot.Center, 32,
                        0xffff0000u, UILabel.Effect.None, 0xff484848u);
            
        maxLabel.GetComponent<UILabel>().text = "抱歉\n";

        maxLabel = NGUIComponentFactory.createLabel(m_enoughNotPanel, "needMat", GlobalFont.font,
            new Vector3(0, 22.67399f, -1), 0, UIWidget.Pivot.Center, 20,
            0xffff0000u, UILabel.Effect.None, 0xff484848u);
            
        maxLabel.GetComponent<UILabel>().text = result;
    }
    
    /// <summary>
    /// Forwards the per-frame update to the item display.
    /// </summary>
    private void Update()
    {
        m_ssItemShow.Update();
    }
}

/// <summary>
/// Shows one object from a set at a time. addGameObject ignores duplicates. select activates the
/// given object and deactivates every other listed one, and it activates an object even if that
/// object was never added. setPosition puts every listed object at the same local position.
/// </summary>
public class GameObjectTab
{
    List<GameObject> m_goList;

    public GameObjectTab()
    {
        m_goList = new List<GameObject>();
    }

    public void addGameObject(GameObject go)
    {
        var index = m_goList.IndexOf(go);
        if (index != -1) return;

        m_goList.Add(go);
    }

    public void select(GameObject go)
    {
        NGUITools.SetActive(go, true);
        foreach (var other in m_goList)
        {
            if (other != go)
            {
                NGUITools.SetActive(other, false);
            }
        }
    }

    public void setPosition(Vector3 pos)
    {
        foreach (var other in m_goList)
        {
            other.transform.localPosition = pos;
        }
    }
}
public class ItemPopupTip : GameBehaviour
{
    UISlicedSprite m_bg;
    UILabel m_lbTitle;
    UILabel m_lbDescription;

    /// <summary>
    /// Item types above 16 take their text from the client item's description, or show "--" for
    /// both fields if none is found. Other types show the count followed by the name, so a count of
    /// 3 with name X reads "3X".
    /// </summary>
    public void setMaterialInfo(SyntheMaterial material)
    {
        string name = DropItem.getItemName(material.itemType);

        if (material.itemType > 16)
        {
            ClientItem item = DropItem.getClientItem(material.itemType);
            if (item != null)
            {
                setText(name, item.description);
            }
            else
            {
                setText("--", "--");
            }
        }
        else
        {
            setText(name, string.Format("{0}{1}", material.itemCount, name));
        }
    }

    protected override void Awake()
    {
        base.Awake();

        _Awake();
    }

    void _Awake()
    {
        UIAtlas atlas = m_atlasManager.getAtlas((int)ResFile.ATLAS.RES_SYNTHE_1);
        // The background is pivoted bottom-left at the origin and is 90 high, so the title at y 83
        // and the description at y 60 sit inside it. The description is 170 wide and capped at
        // three lines.
        m_bg = NGUIComponentFactory.createSprite<UISlicedSprite>(this.gameObject, "bg", atlas, "itemPopupBg", new Vector3(110, 90, 0), Vector3.zero, UIWidget.Pivot.BottomLeft, false).GetComponent<UISlicedSprite>(); 
        m_lbTitle = NGUIComponentFactory.createLabel(this.gameObject, "lbTitle", GlobalFont.font, new Vector3(10, 83, -2) , 0 ,UIWidget.Pivot.TopLeft, 12, 0xffffff00u, UILabel.Effect.None, 0xff484848u).GetComponent<UILabel>();

        m_lbDescription = NGUIComponentFactory.createLabel(this.gameObject, "lbDescription", GlobalFont.font, new Vector3(10, 60, -2) , 170 ,UIWidget.Pivot.TopLeft, 12, 0xffffff00u, UILabel.Effect.None, 0xff484848u).GetComponent<UILabel>();
        m_lbDescription.maxLineCount = 3;
    }

    void setText(string title, string description)
    {
        m_lbTitle.text = title;
        m_lbDescription.text = description;
        // The printed width is multiplied by 12 and compared with 90 to choose the background
        // width. For example, a width of 8 gives 96, so the background becomes 190 wide; anything
        // at or under 90 gives 110. The height stays 90 either way.
        Vector2 size = GlobalFont.font.CalculatePrintedSize(description, false, UIFont.SymbolStyle.None);
        float height = size.x * 12;

        if (height > 90)
        {
            m_bg.transform.localScale = new Vector3(190, 90, 0);
        }
        else
        {
            m_bg.transform.localScale = new Vector3(110, 90, 0);
        }
    }
}
