/*
 * Drives the Weibo share window. A button made by createWeiboEntry toggles the window. Each time
 * the window opens, a coroutine captures the screen, shows it as a preview and writes a half-size
 * PNG to m_sharePath; the Tencent and Sina buttons pass that path and the input label's text to
 * Weibo.instance.shareWeibo. Widgets are built once in windowResLoadComplete, while the config
 * panel, tip panel, share animation and preview sprite are kept in fields so they can be hidden or
 * destroyed before being rebuilt and when the window hides. Update hides the window when
 * LoadHandselGame.s_IsEnable turns on, and createRewardTips turns a WeiboReward into tip popups
 * while adding some items to local counters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using GlobalDef;
public class WeiboShare_mono : WindowBaseBehaviour_mono, IGameInfoSubscriber
{
    /// <summary>
    /// Assigned in Awake, so instance is null until a copy has woken and then refers to the most
    /// recently woken one.
    /// </summary>
    private static WeiboShare_mono m_instance;
    private UIAtlas m_weiboAlats;
    private GameObject m_coinsManyPlane;
    private GameObject m_tipPlane;
    private GameObject m_weiboPic;
    /// <summary>
    /// Written by captureScreen2 on every show and read by both share buttons at click time, so a
    /// share uses the latest capture.
    /// </summary>
    private string m_sharePath;
    private UILabel m_inputLabel;
    /// <summary>
    /// Mirrors the last seen LoadHandselGame.s_IsEnable so Update acts only when that flag changes,
    /// not on every frame.
    /// </summary>
    private bool m_isHandsel;
    /// <summary>
    /// Set through openInHandsel; while true, the window stays open when the handsel mode switches
    /// on.
    /// </summary>
    private bool m_openInHandsel;
    private UILabel m_daysLabel;
    /// <summary>
    /// Filled in step with m_rewareLabelList by btnConfigBehav: one check mark per weiboConfig
    /// entry, in config order.
    /// </summary>
    private List<GameObject> m_rewardMarkList;
    private List<UILabel> m_rewareLabelList;
    private RewardTipList_mono m_rewardMono;
    private int m_screenW;
    private int m_screenH;
    /// <summary>
    /// Full-screen capture from the latest show; the desktop save encodes it, so a capture must
    /// have finished before saving.
    /// </summary>
    private Texture2D m_texture;
    private GameObject m_sharePlane;
    private List<GameObject> m_objList;

    /// <summary>
    /// Only InitSceneRecieved for the local player's chair is handled; every other code and chair
    /// is ignored.
    /// </summary>
    public void gameInfoChanged(int chairID, GameInfoChangeTypeCode typCode, object param = null)
    {
        switch (typCode)
        {
            case (GameInfoChangeTypeCode.InitSceneRecieved):
                {
                    tagUserData userData = (tagUserData)param;
                    if (chairID == m_gameStatistic.mechairID)
                    {
                        // Places the entry button on the shared left panel; the two vectors are
                        // position and scale, in the order createWeiboEntry expects.
                        GameObject weiboEntry = createWeiboEntry(NGUIPanelObjects.s_leftPanel, new Vector3(-394, -41, 20), new Vector3(76, 82, 1));
                        // createWeiboEntry gives null in the ThirtyRMB cell-score room, so no
                        // entry is added there.
                        if (weiboEntry == null)
                        {
                            return;
                        }
                        // clickHander adds this to the handler set inside createWeiboEntry, so
                        // this entry opens the panel and then sets Weibo.instance.type to 2.
                        weiboEntry.GetComponent<ButtonBaseBehaviour_mono>().clickHander
                            = delegate(GameObject target)
                            {
                                Weibo.instance.type = 2;
                            };
                    }
                }
                break;
        }
    }
    protected override int windowID
    {
        get { return (int)WINDOW_ID.WID_WEIBO_SHARE; }
    }
    protected override void Awake()
    {
        base.Awake();
        m_instance = this;
        gameObject.GetComponent<UIAnchor>().depthOffset = -0.53f;
        m_coinsManyPlane = null;

        // Fixed share file that captureScreen2 overwrites on each show.
        m_sharePath = Application.streamingAssetsPath + "/weibo.png";

        m_sharePlane = null;

        m_objList = new List<GameObject>();

        m_isHandsel = false;
        m_openInHandsel = false;
        m_daysLabel = null;
        m_rewardMarkList = new List<GameObject>();
        m_rewareLabelList = new List<UILabel>();
        // Registers for game-info callbacks so gameInfoChanged can add the entry button once the
        // scene data arrives.
        GameStatics.instance.addGameInfoSubscriber(this);
    }

    void Start()
    {
    }
    
    /// <summary>
    /// Builds the button that opens and closes this window. It returns null in the ThirtyRMB room,
    /// so every caller must check for null.
    /// </summary>
    public GameObject createWeiboEntry(GameObject parent,Vector3 pos,Vector3 scale)
    {
        if (GameStatics.instance.cellScore == (int)CellScore_E.ThirtyRMB)
        {
            return null;
        }
        GameObject weiboBtn = NGUIComponentFactory.createImageButton(parent, "weiboBtn", SpriteAtlasManager.instance.getAtlas((int)ATLAS_ID.AID_WEIBO_SHARE1),
            "weiboBtn2", "weiboBtn1", "weiboBtn3", scale, pos);
        ButtonBaseBehaviour_mono btnBehaviour = weiboBtn.AddComponent<ButtonBaseBehaviour_mono>();

        // Re-enables a disabled collider so the button can still be clicked, and logs a warning.
        if (weiboBtn.GetComponent<BoxCollider>().enabled == false)
        {
            Debug.LogWarning("Warning: weibo : createWeiboEntry(GameObject parent,Vector3 pos,Vector3 scale) : <BoxCollider>().enabled = false ! --TL");
            weiboBtn.GetComponent<BoxCollider>().enabled = true;
        }

        // Refreshes the Weibo parameters before toggle so the window shows current data.
        btnBehaviour.clickHander = delegate(GameObject target)
        {
            Weibo.instance.initWeiboParm();
            toggle();
        };
        return weiboBtn;
    }

    /// <summary>
    /// The second atlas must be fetched first because every create call below draws from
    /// m_weiboAlats. The reward tip component is added last, so createRewardTips only works after
    /// this has run.
    /// </summary>
    protected override void windowResLoadComplete()
    {
        base.windowResLoadComplete();
        m_weiboAlats = SpriteAtlasManager.instance.getAtlas((int)ATLAS_ID.AID_WEIBO_SHARE2);
        createBg();
        createBtnGroup();
        createInput();
        btnConfigBehav();

        m_rewardMono = gameObject.AddComponent<RewardTipList_mono>();

        m_rewardMono.setRewardTipMode(RewardTipList_mono.TipRemoveMode.Remove_Group, 3f);
    }

    private void createBg()
    {
        GameObject bg = NGUIComponentFactory.createSprite<UISprite>(gameObject, "weiboBg", m_weiboAlats, "weiboBg");
        // Gives the background its own collider so clicks on it are caught by the window.
        bg.AddComponent<BoxCollider>();
    }

    /// <summary>
    /// Acts only on changes of LoadHandselGame.s_IsEnable. When it turns on, the window hides
    /// unless openInHandsel was set; when it turns off, both flags are cleared so the next change
    /// is handled fresh.
    /// </summary>
    private void Update()
    {
        if (LoadHandselGame.s_IsEnable && !m_isHandsel)
        {
            m_isHandsel = true;

            if (!m_openInHandsel)
            {
                hide();
                m_openInHandsel = false;
            }
        }
        if (!LoadHandselGame.s_IsEnable && m_isHandsel)
        {
            m_isHandsel = false;
            m_openInHandsel = false;
        }
    }

    private void createBtnGroup()
    {
        GameObject closeBtn = NGUIComponentFactory.createButton(gameObject, "btnClose", SpriteAtlasManager.instance.getAtlas((int)ATLAS_ID.AID_WEIBO_SHARE1), "btnClose", new Vector3(26, 27, 1), new Vector3(205, 216, -0.5f));
        ButtonBaseBehaviour_mono behaviourCloseBtn = closeBtn.AddComponent<ButtonBaseBehaviour_mono>();
        // Closing by hand also clears the handsel-open flag, so a later mode switch can hide the
        // window again.
        behaviourCloseBtn.clickHander = delegate(GameObject target)
        {
            hide();
            m_openInHandsel = false;
        };
        closeBtn.GetComponent<BoxCollider>().center = new Vector3(0,0,-0.1f);

        GameObject saveBtn = NGUIComponentFactory.createImageButton(gameObject, "saveBtn1", m_weiboAlats, "saveBtn2", "saveBtn1", "saveBtn3", new Vector3(0, 0, 1), new Vector3(-138, -225, -0.5f));
        ButtonBaseBehaviour_mono saveBtnBehaviour = saveBtn.AddComponent<ButtonBaseBehaviour_mono>();
        // If encoding or writing the file throws, the tip after it is never shown.
        saveBtnBehaviour.clickHander = delegate(GameObject target)
        {
            saveWeiboPicToDesktop();
            createTip("[ffff00]此图片成功保存到桌面咯!", 24);
        };
        saveBtn.GetComponent<BoxCollider>().center = new Vector3(0,0,-0.1f);

        GameObject coinManyConfig = NGUIComponentFactory.createImageButton(gameObject, "coinManyBtn1", m_weiboAlats, "coinManyBtn2", "coinManyBtn1", "coinManyBtn3",
            new Vector3(0, 0, 1), new Vector3(138, -225, -0.5f));
        ButtonBaseBehaviour_mono coinManyConfigBehaviour = coinManyConfig.AddComponent<ButtonBaseBehaviour_mono>();
        coinManyConfigBehaviour.clickHander = delegate(GameObject target)
        {
            showWeiboConfig();
        };
        coinManyConfig.GetComponent<BoxCollider>().center = new Vector3(0,0,-0.1f);

        GameObject tencentShare = NGUIComponentFactory.createImageButton(gameObject, "tencentBtn1", m_weiboAlats, "tencentBtn1", "tencentBtn2", "tencentBtn3",
            new Vector3(0, 0, 1), new Vector3(-35, -235, -0.5f));
        ButtonBaseBehaviour_mono tencentShareBehaviour = tencentShare.AddComponent<ButtonBaseBehaviour_mono>();
        tencentShareBehaviour.clickHander = delegate(GameObject target)
        {
            // Reads the label text at click time, so the player's edits to the random text are
            // what gets shared.
            Weibo.instance.shareWeibo(enWeiboType.WT_TENCENT, m_inputLabel.text, m_sharePath);
        };
        tencentShare.GetComponent<BoxCollider>().center = new Vector3(0, 0, -0.1f);

        GameObject sinaShare = NGUIComponentFactory.createImageButton(gameObject, "sinnaBtn1", m_weiboAlats, "sinnaBtn2", "sinnaBtn1", "sinnaBtn3", new Vector3(0, 0, 1), new Vector3(35, -235, -0.5f));
        ButtonBaseBehaviour_mono sinaShareBehaviour = sinaShare.AddComponent<ButtonBaseBehaviour_mono>();
        sinaShareBehaviour.clickHander = delegate(GameObject target)
        {
            Weibo.instance.shareWeibo(enWeiboType.WT_SINA, m_inputLabel.text, m_sharePath);
        };
        sinaShare.GetComponent<BoxCollider>().center = new Vector3(0, 0, -0.1f);
    }

    /// <summary>
    /// Makes the top-left label editable; the collider is resized after createInput so its
    /// clickable area covers the text box.
    /// </summary>
    private void createInput()
    {
        GameObject temp = NGUIComponentFactory.createLabel(gameObject, "inputL", GlobalFont.font, new Vector3(-200, -74, -1), 402, UIWidget.Pivot.TopLeft, 18, uint.MaxValue, UILabel.Effect.None, uint.MaxValue);
        m_inputLabel = temp.GetComponent<UILabel>();

        NGUIComponentFactory.createInput(m_inputLabel, 115, 6);
        BoxCollider inputCollider = m_inputLabel.gameObject.GetComponent<BoxCollider>();
        inputCollider.center = new Vector3(11.1f, -2.78f, 0);
        inputCollider.size = new Vector3(22.71f, 5.76f, 0);
    }
    private void randomInputTxt()
    {
        // Unity's integer Random.Range excludes the upper bound, so resID is one of the 20 IDs
        // from 20002 to 20021.
        int resID = UnityEngine.Random.Range(20002, 20022);
        m_inputLabel.text = I18NReposite.instance.getResString((uint)resID);
    }

    /// <summary>
    /// Builds the reward-config panel once and leaves it inactive; showWeiboConfig opens it and
    /// fills in the days text and check marks.
    /// </summary>
    private void btnConfigBehav()
    {
        Debug.Log("log : weibo : btnConfigBehav() : create weibo config ! --TL");
        m_coinsManyPlane = NGUIComponentFactory.createPanel(gameObject, "weiboConfig", new Vector3(0, -11, -2.5f), false);
        GameObject coinsManyPlaneBg = NGUIComponentFactory.createSprite<UISprite>(m_coinsManyPlane, "weiboRewardNoteBg", m_weiboAlats, "weiboRewardNoteBg");
        coinsManyPlaneBg.AddComponent<BoxCollider>();

        GameObject coloseBtn = NGUIComponentFactory.createImageButton(m_coinsManyPlane, "coloseBtn1", m_weiboAlats, "coloseBtn2", "coloseBtn1", "coloseBtn3",
            new Vector3(0, 0, 1), new Vector3(0, -215, -1));
        ButtonBaseBehaviour_mono coloseBtnBehaviour = coloseBtn.AddComponent<ButtonBaseBehaviour_mono>();
        coloseBtnBehaviour.clickHander = delegate(GameObject target)
        {
            m_coinsManyPlane.SetActive(false);
        };

        GameObject daysLabel = NGUIComponentFactory.createLabel(m_coinsManyPlane, "DaysLabel", GlobalFont.font, new Vector3(0, 193, -1), 0,
                                                                UIWidget.Pivot.Center, 22, uint.MaxValue, UILabel.Effect.None, 0xff484848);
        m_daysLabel = daysLabel.GetComponent<UILabel>();

        GameObject wbLabel0 = NGUIComponentFactory.createLabel(m_coinsManyPlane, "WbLabel0", GlobalFont.font, new Vector3(0, 171, -1), 0,
                                                               UIWidget.Pivot.Center, 18, uint.MaxValue, UILabel.Effect.None, uint.MaxValue, false);
        wbLabel0.GetComponent<UILabel>().text = I18NReposite.instance.getResString(20049);

        GameObject wbLabel00 = NGUIComponentFactory.createLabel(m_coinsManyPlane, "WbLabel00", GlobalFont.font, new Vector3(-195, -153, -1), 0, 
                                                                UIWidget.Pivot.Left, 18, uint.MaxValue, UILabel.Effect.None, uint.MaxValue, false);
        wbLabel00.GetComponent<UILabel>().text = I18NReposite.instance.getResString(20048);

        Vector3 labelPos = new Vector3(-200, 139, -1);
        // Each entry gets a check mark and a label at the same position, moving down 32.5 per row:
        // y is 139, 106.5 and 74 for the first three.
        for (int index = 0; index < Weibo.instance.weiboConfig.Count; index++)
        {
            GameObject checkMark = NGUIComponentFactory.createSprite<UISprite>(m_coinsManyPlane, "checkMark" + (index + 1).ToString(), m_weiboAlats, "checkMark",
                                                                                new Vector3(labelPos.x, labelPos.y, -1));
            checkMark.SetActive(false);
            m_rewardMarkList.Add(checkMark);

            string temp = Weibo.instance.parseWeiboConfig(Weibo.instance.weiboConfig[index]);

            GameObject wbLabel = NGUIComponentFactory.createLabel(m_coinsManyPlane, "WbLabel" + (index + 1).ToString(), GlobalFont.font, labelPos, 0,
                                       UIWidget.Pivot.Left, 18, uint.MaxValue, UILabel.Effect.None, uint.MaxValue, false);
            UILabel tempLabel = wbLabel.GetComponent<UILabel>();
            tempLabel.gameObject.SetActive(true);
            m_rewareLabelList.Add(tempLabel);

            // The label prefix comes from resource 20050 + index + 1, so entry 0 uses 20051 and
            // entry 1 uses 20052, followed by the parsed config text.
            tempLabel.text = I18NReposite.instance.getResString((uint)(20050 + index + 1)) + temp;
            labelPos.y -= 32.5f;
        }

        // With an empty config, no rows or marks are built and the error is only logged.
        if (Weibo.instance.weiboConfig.Count == 0)
        {
            Debug.LogError("Error : weibo : btnConfigBehav() : weiboConfig is NULL ! --TL");
        }

        m_coinsManyPlane.SetActive(false);
    }

    /// <summary>
    /// Does nothing while the window is hidden. Any old tip is destroyed first, so at most one tip
    /// panel exists, and its confirm button destroys it.
    /// </summary>
    public void createTip(string tipStr, int fontSize = 18)
    {
        if (isHide())
        {
            return;
        }
        destroyTip();
        m_tipPlane = NGUIComponentFactory.createPanel(gameObject, "weiboTipP", new Vector3(0, 0, -1), false);
        GameObject tipBg = NGUIComponentFactory.createSprite<UISprite>(m_tipPlane, "tipBackBg", m_weiboAlats, "commonTipBg");

        GameObject tipLabel = NGUIComponentFactory.createLabel(m_tipPlane, "weiboTipL", GlobalFont.font, new Vector3(0, 18, -0.5f), 0, UIWidget.Pivot.Center, fontSize);
        UILabel tempLabel = tipLabel.GetComponent<UILabel>();
        tempLabel.text = tipStr;

        GameObject tipConfirmBtn = NGUIComponentFactory.createImageButton(m_tipPlane, "confirmBtn", m_weiboAlats, "confirmBtn2", "confirmBtn1", "confirmBtn3",
            new Vector3(0, 0, 1), new Vector3(0, -45, -0.5f));
        ButtonBaseBehaviour_mono behav = tipConfirmBtn.AddComponent<ButtonBaseBehaviour_mono>();
        behav.clickHander = delegate(GameObject target)
        {
            Destroy(m_tipPlane);
            m_tipPlane = null;
        };
    }

    private void destroyTip()
    {
        if (null != m_tipPlane)
        {
            Destroy(m_tipPlane);
            m_tipPlane = null;
        }
    }

    /// <summary>
    /// The name joins the desktop folder, a Windows path separator, a fixed prefix and
    /// DateTime.ToFileTime, so each save gets a new file rather than overwriting.
    /// </summary>
    private void saveWeiboPicToDesktop()
    {
        System.DateTime nowTime = System.DateTime.Now;
        string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop) + "\\森林推金币" + nowTime.ToFileTime().ToString() + ".png";

        byte[] bytes;
        bytes = m_texture.EncodeToPNG();

        File.WriteAllBytes(path, bytes);
    }

    /// <summary>
    /// ReadPixels must run after rendering finishes, hence the wait for end of frame. Any earlier
    /// texture is destroyed before the new one is made.
    /// </summary>
    private IEnumerator captureScreen2()
    {
        yield return new WaitForEndOfFrame();
        if (null != m_texture)
        {
            Destroy(m_texture);
            m_texture = null;
        }

        m_screenW = Screen.width;
        m_screenH = Screen.height;

        // Mipmaps are requested so that Apply builds them and mip level 1 can be read below.
        m_texture = new Texture2D(m_screenW, m_screenH, TextureFormat.RGB24, true);
        m_texture.ReadPixels(new Rect(0, 0, m_screenW, m_screenH), 0, 0);
        m_texture.Apply();

        // Removes the old preview sprite before loading a new one, so only one preview exists.
        destoryWeiboPic();
        m_weiboPic = NGUIComponentFactory.loadSprite(gameObject, "weiboPic", new Vector3(410, 262, 1), new Vector3(0, 63, -0.9f), m_texture);
        if (null == m_weiboPic)
        {
            Debug.LogError("Error: weibo : www.texture is failed 203 --TL");
        }
        {
            // Mip level 1 is half the size on each side: a 1920x1080 capture gives a 960x540 PNG
            // written to m_sharePath.
            Texture2D texForSend = new Texture2D(m_texture.width >> 1, m_texture.height >> 1, TextureFormat.RGB24, true);
            texForSend.SetPixels(m_texture.GetPixels(1));
            byte[] bytes = texForSend.EncodeToPNG();
            File.WriteAllBytes(m_sharePath, bytes);
        }
    }

    /// <summary>
    /// Destroys any earlier animation panel first, so repeated calls leave one share animation with
    /// its label; destroyShareAni removes it.
    /// </summary>
    public void createShareAni()
    {
        destroyShareAni();

        m_sharePlane = NGUIComponentFactory.createPanel(gameObject, "shareAniP", new Vector3(0, 0, -2), false);
        NGUIComponentFactory.createSpriteAni(m_sharePlane, "01", new Vector3(76, 73, 1), Vector3.zero, SpriteAtlasManager.instance.getAtlas((int)ATLAS_ID.AID_WEIBO_SHARE_WAITANIME),
                                             4, true, UIWidget.Pivot.Center);

        GameObject shareLabel = NGUIComponentFactory.createLabel(m_sharePlane, "weiboL", GlobalFont.font, new Vector3(0, 0, -0.5f), 0, UIWidget.Pivot.Center, 18, 0xffff00ff,
                                                                 UILabel.Effect.None, uint.MaxValue, false);
        UILabel tempLabel = shareLabel.GetComponent<UILabel>();
        tempLabel.text = "分享中...";
    }

    public void destroyShareAni()
    {
        if(null != m_sharePlane)
        {
            Destroy(m_sharePlane);
            m_sharePlane = null;
        }
    }

    /// <summary>
    /// Turns the collider of every object in m_objList on or off.
    /// </summary>
    public void activeCollider(bool isActive)
    {
        foreach(GameObject objC in m_objList)
        {
            Collider tmp = objC.GetComponent<Collider>();
            tmp.enabled = isActive;
        }
    }

    /// <summary>
    /// Opens the config panel, reactivates its labels and colliders, and sets the days text from
    /// the current WeiboReward.
    /// </summary>
    public void showWeiboConfig()
    {
        m_coinsManyPlane.SetActive(true);
        if (m_rewareLabelList.Count == 0)
        {
            Debug.LogError("Error : weibo : m_rewareLabelList is NULL ! --TL");
        }
        else
        {
            for (int index = 0; index < m_rewareLabelList.Count; index++)
            {
                if (!m_rewareLabelList[index].gameObject.activeInHierarchy)
                {
                    m_rewareLabelList[index].gameObject.SetActive(true);
                }
            }
        }

        // GetComponentsInChildren on the now active panel finds the colliders under it and turns
        // on any that are disabled.
        Collider[] allCollider = m_coinsManyPlane.GetComponentsInChildren<Collider>();
        for (int index = 0; index < allCollider.Length; index++)
        {
            if (!allCollider[index].enabled)
            {
                allCollider[index].enabled = true;
            }
        }

        // Resource 20050 is a format string whose {0} receives the reward's days.
        m_daysLabel.text = string.Format(I18NReposite.instance.getResString(20050),Weibo.instance.weiboReward.days);

        List<int> markList = Weibo.instance.weiboReward.rewardMarkList;

        // Shows a mark for each nonzero entry. markList must not be longer than m_rewardMarkList,
        // which has one mark per weiboConfig entry, or indexing throws.
        for (int index = 0; index < markList.Count; index++)
        {
            if (markList[index] == 0)
            {
                m_rewardMarkList[index].SetActive(false);
            }
            else
            {
                m_rewardMarkList[index].SetActive(true);
            }
        }
        Debug.LogWarning("Warning: weibo: showWeiboConfig()  --TL");
    }

    /// <summary>
    /// First queues one tip naming why the reward was given, chosen by rewardFactor, then one tip
    /// per reward item. The sign parameter is not read.
    /// </summary>
    public void createRewardTips(WeiboReward reward, int sign)
    {
        SyntheElementsData syntheElementsData = GameStatics.instance.getLocalPlayer().CurSyntheElementsData;
        Com.Assert(null != syntheElementsData, "SyntheElementsData is NULL");
        string award = string.Empty;
        // Factors 2, 8 and 9 share the text that shows reward.days; a factor outside 1 to 9 leaves
        // award empty.
        switch (reward.rewardFactor)
        {
            case 1:
                award = "[ff00ff]微博授权成功";
                break;
            case 2:
            case 8:
            case 9:
                award = string.Format("[ff00ff]成功分享微博{0}天", reward.days);
                break;
            case 3:
                award = "[ff00ff]分享房间彩金普通中奖";
                break;
            case 4:
                award = "[ff00ff]分享房间彩金百分数中奖";
                break;
            case 5:
                award = "[ff00ff]分享狐狸宝藏最高奖";
                break;
            case 6:
                award = "[ff00ff]分享刮刮乐中(超级)大乐透";
                break;
            case 7:
                award = "[ff00ff]分享合成话费卡";
                break;
        }
        m_rewardMono.createRewardTip(m_weiboAlats, "cfRewardBg", award, new Vector3(0, 0, -0.5f), new Vector3(0, -200, -1.5f), new Vector3(0, 100, -2), reward.rewardFactor);
        
        // Coins and tickets are only displayed. Free scrape tickets and green or yellow stones are
        // also added to local counters here.
        foreach (WeibRewardItem item in reward.rewardList)
        {
            switch (item.ID)
            {
                case 1:     //金币
                    award = string.Format("[ffff00]获得金币:{0}", item.nums);
                    break;
                case 2:     //奖券
                    award = string.Format("[ffff00]获得奖券:{0}", item.nums);    
                    break;
                case (int)GAME_PROP.GP_FREE_SCRAPE_TICKET:
                    award = string.Format("[ffff00]获得免费刮刮卡:{0}张", item.nums);
                    LotteryTicketBehaviour_mono.instance.freeScrapeNums += item.nums;
                    break;
                case (int)GAME_PROP.GP_GREEN_STONE:     //绿宝珠
                    award = string.Format("[ffff00]获得绿宝珠:{0}个", item.nums);
                    syntheElementsData.GreenStoneNum += item.nums;
                    break;
                case (int)GAME_PROP.GP_YELLOW_STONE:
                    award = string.Format("[ffff00]获得黄宝珠:{0}个", item.nums);
                    syntheElementsData.YellowStoneNum += item.nums;
                    break;
            }
            m_rewardMono.createRewardTip(m_weiboAlats, "cfRewardBg", award, new Vector3(0, 0, -0.5f), new Vector3(0, -200, -2), new Vector3(0, 100, -2), reward.rewardFactor);
        }
    }

    private void destoryWeiboPic()
    {
        if (null != m_weiboPic)
        {
            Destroy(m_weiboPic);
            m_weiboPic = null; 
        }
    }

    /// <summary>
    /// The capture is started before the random text is set, and it runs at the end of the frame,
    /// so the preview and share file are ready after this call returns.
    /// </summary>
    protected override void onWindowShowBefore(ObjectFading fading)
    {
        base.onWindowShowBefore(fading);
        StartCoroutine(captureScreen2());
        randomInputTxt();
    }

    protected override void onWindowShowAfter(ObjectFading fading)
    {
        base.onWindowShowAfter(fading);
    }

    protected override void onWindowHideBefore(ObjectFading fading)
    {
        base.onWindowHideBefore(fading);
        // Closing the config panel on hide means each reopen starts without it; showWeiboConfig
        // reopens it.
        m_coinsManyPlane.SetActive(false);
    }
    protected override void onWindowHideAfter(ObjectFading fading)
    {
        base.onWindowHideAfter(fading);
        // The preview, the tip and the reward tips are destroyed after hiding so the next show
        // starts empty.
        destoryWeiboPic();
        destroyTip();
        m_rewardMono.destroyTip();
    }
    /// <summary>
    /// Write-only; true keeps the window open when Update sees handsel mode switch on.
    /// </summary>
    public bool openInHandsel
    {
        set { m_openInHandsel = value; }
    }

    public static WeiboShare_mono instance
    {
        get
        {
            return m_instance;
        }
    }

    public UIAtlas weiboAlats
    {
        get
        {
            return m_weiboAlats;
        }
    }
}
