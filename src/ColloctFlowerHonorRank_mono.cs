/*
 * Runs the flower honor ranking window. A toggle button opens it. Each time it is shown, init
 * resets paging, and the LoadXXX coroutine fetches the ranking text with WWW, cuts out the JSON
 * object, parses it into m_FlowerHonourRankDic and fills one page of labels. While loading,
 * InvokeRepeating animates m_loadLabel. On a request error the label shows the error and
 * m_loadFinished stays false, so the page buttons do nothing. Pages hold m_perRowForPage entries,
 * read from the dictionary by consecutive integer keys, and flipOver keeps the page within
 * 1..totalPageNum. The window also registers hide with two other flower components and hides
 * itself while LoadHandselGame.s_IsEnable is set.
 */
using System;
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 鲜花荣誉榜
/// </summary>
public class ColloctFlowerHonorRank_mono : WindowBaseBehaviour_mono
{
    /// <summary>
    /// Set in Awake and returned by instance; the most recently awakened window is the one exposed.
    /// </summary>
    private static ColloctFlowerHonorRank_mono m_instance;//share handle
    /// <summary>
    /// Parsed result of the last load; ExplainJson reads the ScratchCardDetail array from it.
    /// </summary>
    private JsonData m_jsonData;

    private Pagination m_pagination;                                     //分页数据
    private int m_perRowForPage;                                         //每页所显示的行数
    /// <summary>
    /// ExplainJson overwrites this with the first entry's value count plus one, and apperHistory
    /// uses it as the label stride for each row.
    /// </summary>
    private int m_perCelForRow;                                          //每行所显示的列数

    private bool m_loadFinished;                                         //加载是否完毕的标记
    /// <summary>
    /// Step of the loading animation; changeLoadText wraps it back to 0 after 3.
    /// </summary>
    private int m_index;                                                 //标记数
    private UILabel m_pagelabel;                                         //页数
    private UILabel m_loadLabel;                                         //加载标签
    /// <summary>
    /// Keys run 0, 1, 2… in the order entries were accepted, which lets apperHistory index a page
    /// directly.
    /// </summary>
    private Dictionary<int, FlowerHonorRankData> m_FlowerHonourRankDic;  //记录荣誉达人数据的字典
    /// <summary>
    /// Flat list with four labels per row, in the order rank, name, value, honor name.
    /// </summary>
    private List<UILabel> m_detailLabel;                                 //详情标签
    private UIAtlas m_colloctFlowerAtlas;                                //鲜花收集图集
    private UIAtlas m_commonAtlas;                                       //普通图集

    ///外部窗口回调句柄
    private WndChangeBehav m_honorRankWndShow;
    /// <summary>
    /// Fixed identifier this window reports to WindowBaseBehaviour_mono.
    /// </summary>
    protected override int windowID
    {
        get
        {
            return 1015;
        }
    }

    /// <summary>
    /// Registers the shared instance, takes the flower atlas from ColloctFlower_mono.instance (so
    /// that instance must already be set) and the common atlas with id 100, then builds the toggle
    /// button.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        m_instance = this;
        gameObject.GetComponent<UIAnchor>().depthOffset = 0.05f;

        m_colloctFlowerAtlas = ColloctFlower_mono.instance.ColloctFlowerAtlas;
        m_commonAtlas = SpriteAtlasManager.instance.getAtlas(100);

        // The toggle button is created under the parent object, not under this window, and each
        // click calls toggle.
        ButtonBaseBehaviour_mono button = NGUIComponentFactory.createImageButton(gameObject.transform.parent.gameObject, "flowerHonorBtn2",
            m_colloctFlowerAtlas, "flowerHonorBtn2", "flowerHonorBtn1", "flowerHonorBtn3", new Vector3(113, 29, 1), new Vector3(200, 230, -1)).AddComponent<ButtonBaseBehaviour_mono>();
        button.clickHander = (GameObject gameObj) =>
        {
            toggle();
        };
        // Shifts the collider's center slightly toward negative z relative to the button.
        button.gameObject.GetComponent<BoxCollider>().center = new Vector3(0, 0, -0.1f);
    }

    /// <summary>
    /// Hands hide to ColloctFlowerRanking_mono.ShowWindow and ColloctFlower_mono.wndHideBefore so
    /// those components can close this window; this runs after Awake, so their instances are read
    /// later than in Awake.
    /// </summary>
    void Start()
    {
        ColloctFlowerRanking_mono.instance.ShowWindow = hide;
        ColloctFlower_mono.instance.wndHideBefore = hide;
    }

    void Update()
    {
        // Checked every frame, so the window stays hidden for as long as s_IsEnable is true.
        if (LoadHandselGame.s_IsEnable == true)
        {
            hide();
        }
    }

    /// <summary>
    /// Builds the static parts once the window's resources are loaded; the load and page labels
    /// made here are the ones LoadXXX and apperHistory write to.
    /// </summary>
    protected override void windowResLoadComplete()
    {
        base.windowResLoadComplete();
        createBgSprite();
        createLabelGroup();
        createButtonGroup();
    }

    #region 界面创建
    /// <summary>
    /// 创建背景精灵
    /// </summary>
    private void createBgSprite()
    {
        NGUIComponentFactory.createSprite<UISprite>(gameObject, "honorRankBack", m_colloctFlowerAtlas, "honorRankBack", new Vector3(0, 0, 0), UIWidget.Pivot.Center, true);
    }
    /// <summary>
    /// 创建标签组
    /// </summary>
    private void createLabelGroup()
    {
        // Sits at the window center and shows either the loading animation or a request error.
        m_loadLabel = NGUIComponentFactory.createLabel(gameObject, "loadLabel", GlobalFont.font, new Vector3(0, 0, -1), 0, UIWidget.Pivot.Center, 18, GlobalFont.fontColor, UILabel.Effect.None, GlobalFont.effectColor).GetComponent<UILabel>();
        m_loadLabel.text = string.Empty;
        // Shows "current/total" below the list, centered between the two page buttons at x -48 and
        // 48.
        m_pagelabel = NGUIComponentFactory.createLabel(gameObject, "flowerPageLabel", GlobalFont.font, new Vector3(0, -156, -1), 0, UIWidget.Pivot.Center, 18, 0xFFFFFFFF, UILabel.Effect.None, GlobalFont.effectColor).GetComponent<UILabel>();
        m_pagelabel.text = string.Empty;
    }

    /// <summary>
    /// 创建按钮组
    /// </summary>
    private void createButtonGroup()
    {
        NGUIComponentFactory.createImageButton(gameObject, "btnClose",
            m_colloctFlowerAtlas, "btnClose2", "btnClose1", "btnClose3", new Vector3(27, 27, 1), new Vector3(236, 180, -0.5f)).AddComponent<ButtonBaseBehaviour_mono>().clickHander = (GameObject target) =>
        {
            hide();
        };

        // leftBtn goes one page back through flipOver(true), and rightBtn goes one page forward.
        NGUIComponentFactory.createButton(gameObject, "leftBtn", m_commonAtlas, "leftBtn", new Vector3(30, 30, 1), new Vector3(-48, -156, -0.5f)).AddComponent<ButtonBaseBehaviour_mono>().clickHander = (GameObject gameObj) =>
        {
            flipOver(true);
        };
        NGUIComponentFactory.createButton(gameObject, "rightBtn", m_commonAtlas, "rightBtn", new Vector3(30, 30, 1), new Vector3(48, -156, -0.5f)).AddComponent<ButtonBaseBehaviour_mono>().clickHander = (GameObject gameObj) =>
        {
            flipOver(false);
        };
    }
    #endregion

    /// <summary>
    /// 修改加载字符串
    /// </summary>
    private void changeLoadText()
    {
        // Cycles through 0-3, so at 0.8 s intervals the label reads loading, loading., loading..,
        // loading... and then starts over.
        if (m_index > 3)
        {
            m_index = 0;
        }

        switch (m_index)
        {
            case 0:
                m_loadLabel.text = "loading";
                break;
            case 1:
                m_loadLabel.text = "loading.";
                break;
            case 2:
                m_loadLabel.text = "loading..";
                break;
            case 3:
                m_loadLabel.text = "loading...";
                break;
            default:
                break;
        }
        m_index++;
    }

    /// <summary>
    /// 取消加载字符串显示
    /// </summary>
    private void cancelLoadText()
    {
        // Stops the repeating call only if one is running, then clears the label.
        if (IsInvoking("changeLoadText"))
        {
            CancelInvoke("changeLoadText");
        }
        m_loadLabel.text = string.Empty;
    }

    /// <summary>
    /// One load per showing: resets the finished flag, starts the loading animation, empties the
    /// dictionary and requests the ranking text; on success it parses the text, rebuilds the row
    /// labels, waits two seconds, shows page 1 and marks the load finished.
    /// </summary>
    private IEnumerator LoadXXX()
    {
		m_loadFinished = false;
        InvokeRepeating("changeLoadText", 0.0f, 0.8f);

        // The dictionary is created on the first load and reused after that.
        if( m_FlowerHonourRankDic == null )
            m_FlowerHonourRankDic = new Dictionary<int, FlowerHonorRankData>();
		m_FlowerHonourRankDic.Clear();
        string URL = "http://www.rank-service.example/RankList/CoinPusher/Game/CoinPusherScratchCardRecord.aspx";
        URL = "file://F:\\HonorRank.htm";
        Debug.Log( "ColloctFlowerHistoryDetail1_mono: "+URL+" ---TL" );

        WWW www = new WWW( URL );
        // Yielding the WWW suspends the coroutine until the request completes.
        yield return www;

        // On error the coroutine ends with m_loadFinished still false, so flipOver ignores page
        // clicks until a later load succeeds.
        if ( www.error != null)
        {
            Debug.LogError("ColloctFlowerHistoryDetail1_mono: "+www.error);
            m_loadLabel.text = www.error;
            if (IsInvoking("changeLoadText"))
            {
                CancelInvoke("changeLoadText");
            }
            yield break;
        }

        string str = www.text;
        // Only the JSON object cut out of the response is parsed; the surrounding text is dropped.
        str = extractJson(www.text);

         Debug.Log(str);

        ExplainJson(str);
        createDetailLabel();
        // The loading animation keeps running through this pause, and cancelLoadText clears it
        // before the first page appears.
        yield return new WaitForSeconds(2.0f);

        cancelLoadText();
        // Page 1 is set only after ExplainJson has computed totalPageNum.
        m_pagination.curPageNum = 1;
        apperHistory();

        m_loadFinished = true;
        yield break;
    }

    /// <summary>
    /// Expects an object whose ScratchCardDetail array holds entries of at least three values:
    /// player name, total and honor name.
    /// </summary>
    private void ExplainJson( string text )
    {
        m_jsonData = JsonMapper.ToObject(text);

        m_FlowerHonourRankDic.Clear();
        if (m_jsonData["ScratchCardDetail"].IsArray)
        {
            if (m_jsonData["ScratchCardDetail"].Count > 0)
                m_perCelForRow = m_jsonData["ScratchCardDetail"][0].Count + 1;
            for (int i = 0; i < m_jsonData["ScratchCardDetail"].Count; i++)
            {
                // Empty entries are skipped; their index i is still used for the rank, while the
                // keys stay consecutive for apperHistory.
                if (m_jsonData["ScratchCardDetail"][i].Count > 0)
                {
                    FlowerHonorRankData data = new FlowerHonorRankData();
                    data.playerRank = (i + 1).ToString();
                    data.playerName = m_jsonData["ScratchCardDetail"][i][0].ToString();
                    // The total gets an NGUI color tag so it prints in its own color.
                    data.totalValue = "[ffff00]" + m_jsonData["ScratchCardDetail"][i][1].ToString();
                    data.honorName = m_jsonData["ScratchCardDetail"][i][2].ToString();

                    m_FlowerHonourRankDic.Add(m_FlowerHonourRankDic.Count, data);
                }
            }
        }

        addColor();
        // Ceiling division with at least one page: 23 entries at 10 per page give (23 - 1) / 10 +
        // 1 = 3 pages, 10 entries give 1, and none gives 1.
        m_pagination.totalPageNum = m_FlowerHonourRankDic.Count > 0 ?  (m_FlowerHonourRankDic.Count - 1)/ m_perRowForPage + 1 :1;
    }

    /// <summary>
    /// Prefixes an NGUI color tag to the rank and name of the entries at keys 0-2. The color is
    /// chosen by the rank text, so an entry at key 0 with rank "2" gets the second color, and an
    /// entry whose rank is not 1-3 stays plain.
    /// </summary>
    private void addColor()
    {
        for (int i = 0; i < 3; i++)
        {
            if (m_FlowerHonourRankDic.ContainsKey(i) == true)
            {
                switch (m_FlowerHonourRankDic[i].playerRank)
                {
                    case "1":
                        m_FlowerHonourRankDic[i].playerRank = "[ff00ff]" + m_FlowerHonourRankDic[i].playerRank;
                        m_FlowerHonourRankDic[i].playerName = "[ff00ff]" + m_FlowerHonourRankDic[i].playerName;
                        break;
                    case "2":
                        m_FlowerHonourRankDic[i].playerRank = "[00ff00]" + m_FlowerHonourRankDic[i].playerRank;
                        m_FlowerHonourRankDic[i].playerName = "[00ff00]" + m_FlowerHonourRankDic[i].playerName;
                        break;
                    case "3":
                        m_FlowerHonourRankDic[i].playerRank = "[00c0ff]" + m_FlowerHonourRankDic[i].playerRank;
                        m_FlowerHonourRankDic[i].playerName = "[00c0ff]" + m_FlowerHonourRankDic[i].playerName;
                        break;
                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Destroys the labels from a previous load so reopening does not stack duplicates, then
    /// creates four labels per row for m_perRowForPage rows.
    /// </summary>
    private void createDetailLabel()
    {
        float[] posX = new float[]{-206, -140, -31, 61 };
        float posY = 98;

        if( m_detailLabel == null)
            m_detailLabel = new List<UILabel>();

        foreach (UILabel label in  m_detailLabel)
        {
            GameObject.Destroy(label.gameObject);
        }
        m_detailLabel.Clear();

		float addY = 25;
        // Rows step down 25 units from y 98, so with 10 rows the last sits at 98 - 225 = -127; the
        // columns sit at the four posX values.
        for (int i = 0; i < m_perRowForPage; i++)
        {
            UILabel playerRank = NGUIComponentFactory.createLabel( gameObject, "playerRank", GlobalFont.font, new Vector3(posX[0], posY - addY*i, -1), 0, UIWidget.Pivot.Center, 18, 0xFFFFFFFF, UILabel.Effect.None, GlobalFont.effectColor).GetComponent<UILabel>();
            m_detailLabel.Add(playerRank);

            UILabel playerName = NGUIComponentFactory.createLabel(gameObject, "playerName", GlobalFont.font, new Vector3(posX[1], posY - addY * i, -1), 0, UIWidget.Pivot.Center, 18, 0xFFFFFFFF, UILabel.Effect.None, GlobalFont.effectColor).GetComponent<UILabel>();
            m_detailLabel.Add(playerName);

            UILabel commonNum = NGUIComponentFactory.createLabel(gameObject, "commonNum", GlobalFont.font, new Vector3(posX[2], posY - addY * i, -1), 0, UIWidget.Pivot.Center, 18, 0xFFFFFFFF, UILabel.Effect.None, GlobalFont.effectColor).GetComponent<UILabel>();
            m_detailLabel.Add(commonNum);

            UILabel highGradeNum = NGUIComponentFactory.createLabel(gameObject, "highGradeNum", GlobalFont.font, new Vector3(posX[3], posY - addY * i, -1), 0, UIWidget.Pivot.Center, 18, 0xFFFFFFFF, UILabel.Effect.None, GlobalFont.effectColor).GetComponent<UILabel>();
            m_detailLabel.Add(highGradeNum);
        }
    }

    #region 字符串更新相关
    /// <summary>
    /// Writes the page counter, blanks every label, then fills row i of the current page from key
    /// (curPageNum - 1) * m_perRowForPage + i.
    /// </summary>
    private void apperHistory()
    {
        m_pagelabel.text =  m_pagination.curPageNum.ToString()+"/"+ m_pagination.totalPageNum.ToString();

        /// 标签擦除
        foreach (UILabel label in m_detailLabel)
        {
            label.text = string.Empty;
        }
        /// 标签添加显示
        for (int i = 0; i < m_perRowForPage; i++)
        {
            // Stops at the end of the data and leaves the remaining rows blank: with 23 entries,
            // page 3 fills rows for keys 20-22 and returns at i = 3.
            if ((m_pagination.curPageNum - 1) * m_perRowForPage + i >= m_FlowerHonourRankDic.Count)
            {
                return;
            }
            // Row i's labels start at index i * m_perCelForRow.
            m_detailLabel[i * m_perCelForRow].text = m_FlowerHonourRankDic[(m_pagination.curPageNum - 1) * m_perRowForPage + i].playerRank;
            m_detailLabel[i * m_perCelForRow + 1].text = m_FlowerHonourRankDic[(m_pagination.curPageNum - 1) * m_perRowForPage + i].playerName;
            m_detailLabel[i * m_perCelForRow + 2].text = m_FlowerHonourRankDic[(m_pagination.curPageNum - 1) * m_perRowForPage + i].totalValue;
            m_detailLabel[i * m_perCelForRow + 3].text = m_FlowerHonourRankDic[(m_pagination.curPageNum - 1) * m_perRowForPage + i].honorName;
        }
    }
    #endregion

    /// <summary>
    /// pageUp true moves to the previous page; both directions clamp to 1..totalPageNum and then
    /// redraw.
    /// </summary>
    private void flipOver(bool pageUp)
    {
        if (!m_loadFinished)
        {
            return;
        }

        if (pageUp )
        {
            m_pagination.curPageNum--;
            if (m_pagination.curPageNum < 1)
            {
                m_pagination.curPageNum = 1;
            }
        }
        else
        {
            m_pagination.curPageNum++;
            if (m_pagination.curPageNum > m_pagination.totalPageNum)
            {
                m_pagination.curPageNum = m_pagination.totalPageNum;
            }
        }
        apperHistory();
    }


    /// <summary>
    /// Returns the text from the first '{' through the first '}' in str, copied character by
    /// character; for abc{"k":1}xyz it returns {"k":1}.
    /// </summary>
    string extractJson(string str)
    {
        string ss = string.Empty;

        int first = str.IndexOf('{');
        int sec = str.IndexOf('}');
        int lenght = sec - first + 1;
        char[] ch = new char[lenght];
        str.CopyTo(first, ch, 0, lenght);
        for (int i = 0; i < lenght; i++)
        {
            ss += ch[i].ToString();
        }
        return ss;
    }

    #region 重载WindowBase类接口
    /// <summary>
    /// Each showing resets state with init and starts a fresh LoadXXX by name.
    /// </summary>
    protected override void onShow()
    {
        base.onShow();
        init();
        StartCoroutine("LoadXXX");
    }

    /// <summary>
    /// After the base handling, this calls the callback assigned through ShowWindow, if one is set.
    /// </summary>
    protected override void onWindowShowBefore(ObjectFading fading)
    {
        base.onWindowShowBefore(fading);
        if (m_honorRankWndShow != null)
            m_honorRankWndShow();
    }

    // 初始化数据
    private void init()
    {
        // Reset before every load: 10 rows per page and 4 cells per row, until ExplainJson reads
        // the real cell count.
        m_pagination.curPageNum = 1;
        m_pagination.totalPageNum = 1;
        m_perRowForPage = 10;
        m_perCelForRow = 4;
        m_index = 0;
        m_loadFinished = false;

        // m_pagelabel exists only after createLabelGroup, so it can still be null here.
        if (null != m_pagelabel)
        {
            m_pagelabel.text = string.Empty;
        }
    }
    #endregion

    /// <summary>
    /// 实例句柄
    /// </summary>
    public static ColloctFlowerHonorRank_mono instance
    {
        get
        {
            return m_instance;
        }
    }

    /// <summary>
    /// Callback run from onWindowShowBefore each time this window is about to show.
    /// </summary>
    public WndChangeBehav ShowWindow
    {
        get
        {
            return m_honorRankWndShow;
        }
        set
        {
            m_honorRankWndShow = value;
        }
    }
}
