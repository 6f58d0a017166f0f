/*
 * Shows a paged ranking table for the flower-collecting activity, filled from a web request each
 * time the window opens. onShow resets the paging state through init and then starts the LoadXXX
 * coroutine. That coroutine animates a loading label, fetches the text and cuts out its JSON
 * object. It parses the ScratchCardDetail rows into m_flowerRankDic, keyed 0, 1, 2 and so on, then
 * builds a fixed grid of labels and fills page one. apperHistory maps the current page onto a
 * slice of that dictionary. flipOver moves between pages, but only after loading has finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class ColloctFlowerRanking_mono : WindowBaseBehaviour_mono
{
    /// <summary>
    /// Set in Awake; the static instance property returns whichever ranking window woke last.
    /// </summary>
    private static ColloctFlowerRanking_mono m_instance = null;
    /// <summary>
    /// Identifier this window reports to WindowBaseBehaviour_mono.
    /// </summary>
    protected override int windowID
    {
        get { return 1014; }
    }
    private UIAtlas m_colloctFlowerAtlas;
    private UIAtlas m_commonAtlas;
    /// <summary>
    /// Holds curPageNum and totalPageNum; init, LoadXXX and flipOver write them, and apperHistory
    /// reads them.
    /// </summary>
    private Pagination m_pagination;
    /// <summary>
    /// Rows per page, set to 10 by init; it is also the divisor in ExplainJson's page count.
    /// </summary>
    private int m_perRowForPage;
    /// <summary>
    /// Labels per row used when indexing m_detailLabel. init sets it to 6, and ExplainJson then
    /// replaces it with the first row's element count plus one.
    /// </summary>
    private int m_perCelForRow;
    /// <summary>
    /// False from init until LoadXXX has drawn the first page; while false, flipOver ignores
    /// clicks.
    /// </summary>
    private bool m_loadFinished;
    /// <summary>
    /// Step of the loading animation; changeLoadText wraps it back to 0 after 3.
    /// </summary>
    private int m_index;
    private UILabel m_pagelabel;
    private UILabel m_loadLabel;
    private JsonData m_jsonData;
    /// <summary>
    /// Entries in row order with keys 0..Count-1, so entry n sits on page n / m_perRowForPage + 1,
    /// in slot n % m_perRowForPage.
    /// </summary>
    private Dictionary<int, FlowerRankData> m_flowerRankDic;
    /// <summary>
    /// Flat list of the grid, six labels per row in column order; cell j of row i is at i *
    /// m_perCelForRow + j.
    /// </summary>
    private List<UILabel> m_detailLabel;
    /// <summary>
    /// Callback run from onWindowShowBefore; set through ShowWindow.
    /// </summary>
    private WndChangeBehav m_rankingWndShow;

    protected override void Awake()
    {
        base.Awake();
        m_instance = this;
        gameObject.GetComponent<UIAnchor>().depthOffset = 0.05f;
        // Borrows the atlas from ColloctFlower_mono, so that instance must already exist when this
        // Awake runs.
        m_colloctFlowerAtlas = ColloctFlower_mono.instance.ColloctFlowerAtlas;
        m_commonAtlas = SpriteAtlasManager.instance.getAtlas((int)SPRITE_ATLAS_ID.COMMON);
        //排行榜开关
        ButtonBaseBehaviour_mono btn = NGUIComponentFactory.createImageButton(gameObject.transform.parent.gameObject,
			"curFlowerRankBtn2", m_colloctFlowerAtlas,  "curFlowerRankBtn2", "curFlowerRankBtn1", "curFlowerRankBtn3",
			new Vector3(113, 29, 1), 
			new Vector3(80, 230, -1)).AddComponent<ButtonBaseBehaviour_mono>();
		// The open/close button sits on the parent object rather than on this window, so it is
		// available while this window is hidden.
		btn.clickHander = (GameObject target) => { toggle(); };
		btn.gameObject.GetComponent<BoxCollider>().center = new Vector3(0,0,-0.1f);
    }
	
	// Use this for initialization
    void Start()
    {
        // Registers hide as the honor-rank window's ShowWindow callback and as the main flower
        // window's wndHideBefore.
        ColloctFlowerHonorRank_mono.instance.ShowWindow = this.hide;
        ColloctFlower_mono.instance.wndHideBefore = this.hide;
    }

    void Update()
    {
        // Checked every frame; while LoadHandselGame.s_IsEnable is true, hide is called on each
        // frame.
        if (LoadHandselGame.s_IsEnable)
        {
            hide();
        }
    }

    protected override void windowResLoadComplete()
    {
        base.windowResLoadComplete();
        // Background first, then labels, then buttons; each later step adds children on top of the
        // earlier ones.
        createBgSprite();
        createLabelGroup();
        createButtonGroup();
    }

    //创建背景
    private void createBgSprite()
    {
        NGUIComponentFactory.createSprite<UISprite>(gameObject, "rankBack", m_colloctFlowerAtlas, "rankBack",
                                                    new Vector3(0, 0, 0), UISprite.Pivot.Center, true);
    }
    //创建文字块
    private void createLabelGroup()
    {
        // Centered status text; it stays empty until LoadXXX animates it or writes a request error
        // into it.
        m_loadLabel = NGUIComponentFactory.createLabel(gameObject, "loadLabel", GlobalFont.font, new Vector3(0, 0, -1),
                                                         0, UIWidget.Pivot.Center, 18,
                                                         (uint)UiColor.yellow, UILabel.Effect.None, (uint)UiColor.black, true).GetComponent<UILabel>();
        m_loadLabel.text = string.Empty;
        // Page counter such as "2/3", on the same row (y -154) as the arrow buttons at x -48 and
        // 48.
        m_pagelabel = NGUIComponentFactory.createLabel(gameObject, "flowerPageLabel", GlobalFont.font, new Vector3(0, -154, -1),
                                                         0, UIWidget.Pivot.Center, 18,
                                                         (uint)UiColor.white, UILabel.Effect.None, (uint)UiColor.black, true).GetComponent<UILabel>();
        m_pagelabel.text = string.Empty;
    }
    //创建按钮组
    private void createButtonGroup()
    {
        NGUIComponentFactory.createImageButton(gameObject, "btnClose", m_colloctFlowerAtlas,
            "btnClose2", "btnClose1", "btnClose3",
            new Vector3(27, 27, 1), 
            new Vector3(236, 180, -0.5f)).AddComponent<ButtonBaseBehaviour_mono>().clickHander = (GameObject target) =>
            {
                hide();
            };

        // Left arrow: flipOver(true) moves back one page; the right arrow below moves forward one
        // page.
        NGUIComponentFactory.createButton(gameObject, "leftBtn", m_commonAtlas, "leftBtn",
        new Vector3(30, 30, 1), new Vector3(-48, -154, -0.5f)).AddComponent<ButtonBaseBehaviour_mono>().clickHander = (GameObject target) =>
        {
            flipOver(true);
        };
        NGUIComponentFactory.createButton(gameObject, "rightBtn", m_commonAtlas, "rightBtn",
        new Vector3(30, 30, 1), new Vector3(48, -154, -0.5f)).AddComponent<ButtonBaseBehaviour_mono>().clickHander = (GameObject target) =>
        {
            flipOver(false);
        };
    }

    /// <summary>
    /// 正在加载文本
    /// </summary>
    private void changeLoadText()
    {
        // Wraps the step counter, so the text cycles "loading", "loading.", "loading..",
        // "loading..." and then starts over.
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
        }
        // Runs through InvokeRepeating by its string name, so renaming this method silently stops
        // the animation.
        m_index++;
    }

    private void cancelLoadText()
    {
        // When nothing is repeating, this only clears the label.
        if (this.IsInvoking("changeLoadText"))
        {
            this.CancelInvoke("changeLoadText");
        }
        m_loadLabel.text = string.Empty;
    }

    IEnumerator LoadXXX()
    {
        // Blocks paging until the new data is on screen.
        m_loadFinished = false;
        // First frame of the animation at once, then one every 0.8 seconds, until cancelLoadText
        // or the error path stops it.
        this.InvokeRepeating("changeLoadText", 0.0f, 0.8f);
        if (m_flowerRankDic == null)
        {
            m_flowerRankDic = new Dictionary<int, FlowerRankData>();
        }
        // Reuses one dictionary across loads; it is emptied before the request so that stale rows
        // cannot show.
        m_flowerRankDic.Clear();
        string URL = "http://www.rankhost.example/RankList/CoinPusher/Game/CoinPusherScratchCardRecord.aspx";
        URL = "file://F:\\54.htm";
        Debug.Log("ColloctFlowerHistoryDetail1_mono: " + URL + " ---TL");
        WWW www = new WWW(URL);
        // Suspends the coroutine until the request completes.
        yield return www;
        // On failure the error text replaces the animation, and m_loadFinished stays false, so the
        // arrow buttons do nothing.
        if (www.error != null)
        {
            Debug.LogError("ColloctFlowerHistoryDetail1_mono: " + www.error);
            m_loadLabel.text = www.error;
            if (this.IsInvoking("changeLoadText"))
            {
                this.CancelInvoke("changeLoadText");
            }
            yield break;
        }
        string xmlText = www.text;
        // Cuts out only the JSON object from the response.
        xmlText = extractJson(www.text);
        Debug.Log(xmlText);
        ExplainJson(xmlText);
        // Labels are rebuilt on each load, after parsing, so they use the m_perRowForPage value
        // from init.
        createDetailLabel();
        yield return new WaitForSeconds(2); //保证动态加载文本执行一次
        cancelLoadText();
        // Every load starts the view again at page one.
        m_pagination.curPageNum = 1;
        apperHistory();
        m_loadFinished = true;
    }

    private void ExplainJson(string text)
    {
        // Throws if the text is not valid JSON, which would end the coroutine before labels or
        // paging are set up.
        m_jsonData = JsonMapper.ToObject(text);

        m_flowerRankDic.Clear();
        // Rows are read only when ScratchCardDetail is a non-empty array; otherwise the dictionary
        // stays empty and one page is reported.
        if (m_jsonData["ScratchCardDetail"].IsArray && m_jsonData["ScratchCardDetail"].Count > 0)
        {
            // Each row holds the name, the two counts, the value and the date at indexes 0–4, and
            // the rank comes from the position. A five-element first row therefore gives 6, which
            // matches the six label columns.
            m_perCelForRow = m_jsonData["ScratchCardDetail"][0].Count + 1;
            for (int i = 0; i < m_jsonData["ScratchCardDetail"].Count; i++)
            {
                // Empty rows are skipped; i still gives the rank, while the keys stay consecutive
                // for apperHistory.
                if (m_jsonData["ScratchCardDetail"][i].Count > 0)
                {
                    FlowerRankData frd = new FlowerRankData();
                    frd.playerRank = (i + 1).ToString();
                    frd.playerName = m_jsonData["ScratchCardDetail"][i][0].ToString();
                    frd.commonNum = m_jsonData["ScratchCardDetail"][i][1].ToString();
                    frd.highGradeNum = m_jsonData["ScratchCardDetail"][i][2].ToString();
                    // NGUI color tag, so every value is drawn in the same color regardless of the
                    // label color.
                    frd.totalValue = "[ffff00]" + m_jsonData["ScratchCardDetail"][i][3].ToString();
                    frd.data = m_jsonData["ScratchCardDetail"][i][4].ToString();
                    m_flowerRankDic.Add(m_flowerRankDic.Count, frd);
                }
            }
        }
        // Runs once per parse, on freshly built entries, so each color prefix is added only once.
        addColor();
        // Ceiling division. With 10 rows per page, 25 entries give (24 / 10) + 1 = 3 pages and 20
        // entries give 2. An empty table still reports 1 page.
        m_pagination.totalPageNum = (m_flowerRankDic.Count > 0) ? (m_flowerRankDic.Count - 1) / m_perRowForPage + 1 : 1;
    }

    /// <summary>
    /// 前三名颜色处理
    /// </summary>
    private void addColor()
    {
        // Checks only keys 0–2 and matches on the rank text. If empty rows were skipped, an entry
        // at key 2 can carry rank "4" and gets no color.
        for (int i = 0; i < 3; i++)
        {
            if (m_flowerRankDic.ContainsKey(i))
            {
                // Rank and name receive the same NGUI color prefix, and each of ranks 1, 2 and 3
                // gets its own color.
                switch (m_flowerRankDic[i].playerRank)
                {
                    case "1":
                        m_flowerRankDic[i].playerRank = "[ff00ff]" + m_flowerRankDic[i].playerRank;
                        m_flowerRankDic[i].playerName = "[ff00ff]" + m_flowerRankDic[i].playerName;
                        break;
                    case "2":
                        m_flowerRankDic[i].playerRank = "[00ff00]" + m_flowerRankDic[i].playerRank;
                        m_flowerRankDic[i].playerName = "[00ff00]" + m_flowerRankDic[i].playerName;
                        break;
                    case "3":
                        m_flowerRankDic[i].playerRank = "[00c0ff]" + m_flowerRankDic[i].playerRank;
                        m_flowerRankDic[i].playerName = "[00c0ff]" + m_flowerRankDic[i].playerName;
                        break;
                }
            }
        }
    }

    //生成排行榜
    private void createDetailLabel()
    {
        // x centers of the six columns: rank, name, common count, high-grade count, total value
        // and date.
        float[] xPos = new float[] { -206, -140, -47,
            5, 73, 177 };
        // y of the first row; rows step down by nextLabel. With 24 and 10 rows, the last row sits
        // at 98 - 9 * 24 = -118, above the page label at -154.
        float yPos = 98;
        if (m_detailLabel == null)
        {
            m_detailLabel = new List<UILabel>();
        }
        // Destroys the previous grid, so that reloads do not stack a second set of labels on the
        // first.
        foreach (UILabel lab in m_detailLabel)
        {
            GameObject.Destroy(lab.gameObject);
        }
        m_detailLabel.Clear();
        float nextLabel = 24;
        // Builds m_perRowForPage rows of six labels, 60 with the default of 10, appended in the
        // order apperHistory indexes them.
        for (int i = 0; i < m_perRowForPage; i++)
        {
            UILabel label;
            //排名
            label = NGUIComponentFactory.createLabel(gameObject, "playerRank", GlobalFont.font,
                                                        new Vector3(xPos[0], yPos - nextLabel * i, -1),
                                                        0, UIWidget.Pivot.Center, 18,
                                                        (uint)UiColor.white, UILabel.Effect.None, (uint)UiColor.black, true).GetComponent<UILabel>();
            m_detailLabel.Add(label);
            //昵称
            label = NGUIComponentFactory.createLabel(gameObject, "playerName", GlobalFont.font,
                                                        new Vector3(xPos[1], yPos - nextLabel * i, -1),
                                                        0, UIWidget.Pivot.Center, 18,
                                                        (uint)UiColor.white, UILabel.Effect.None, (uint)UiColor.black, true).GetComponent<UILabel>();
            m_detailLabel.Add(label);
            //总印花
            label = NGUIComponentFactory.createLabel(gameObject, "commonNum", GlobalFont.font,
                                                        new Vector3(xPos[2], yPos - nextLabel * i, -1),
                                                        0, UIWidget.Pivot.Center, 18,
                                                        (uint)UiColor.white, UILabel.Effect.None, (uint)UiColor.black, true).GetComponent<UILabel>();
            m_detailLabel.Add(label);


            //			2S总印花
            label = NGUIComponentFactory.createLabel(gameObject, "highGradeNum", GlobalFont.font,
                                                        new Vector3(xPos[3], yPos - nextLabel * i, -1),
                                                        0, UIWidget.Pivot.Center, 18,
                                                        (uint)UiColor.white, UILabel.Effect.None, (uint)UiColor.black, true).GetComponent<UILabel>();
            m_detailLabel.Add(label);
            //总价值
            label = NGUIComponentFactory.createLabel(gameObject, "totalValue", GlobalFont.font,
                                                        new Vector3(xPos[4], yPos - nextLabel * i, -1),
                                                        0, UIWidget.Pivot.Center, 18,
                                                        (uint)UiColor.white, UILabel.Effect.None, (uint)UiColor.black, true).GetComponent<UILabel>();
            m_detailLabel.Add(label);
            //更新时间
            label = NGUIComponentFactory.createLabel(gameObject, "data", GlobalFont.font,
                                                        new Vector3(xPos[5], yPos - nextLabel * i, -1),
                                                        0, UIWidget.Pivot.Center, 18,
                                                        (uint)UiColor.white, UILabel.Effect.None, (uint)UiColor.black, true).GetComponent<UILabel>();
            m_detailLabel.Add(label);
        }
    }

    private void apperHistory()
    {
        // Shows "current/total", for example "1/3".
        m_pagelabel.text = m_pagination.curPageNum.ToString() + "/" + m_pagination.totalPageNum.ToString();
        // Blanks every cell first, so rows beyond the last entry on a short final page show
        // nothing from the page before.
        foreach (UILabel lab in m_detailLabel)
        {
            lab.text = string.Empty;
        }
        for (int i = 0; i < m_perRowForPage; i++)
        {
            // Stops at the first slot past the end. With 25 entries on page 3, slots 0–4 show
            // entries 20–24, and slot 5 (index 25) returns, leaving slots 5–9 empty.
            if ((m_pagination.curPageNum - 1) * m_perRowForPage + i >= m_flowerRankDic.Count)
            {
                return;
            }
            // Entry index is (page - 1) * rows + slot. The label index assumes m_perCelForRow is
            // 6, because createDetailLabel creates six labels per row.
            m_detailLabel[i * m_perCelForRow].text = m_flowerRankDic[(m_pagination.curPageNum - 1) * m_perRowForPage + i].playerRank;
            m_detailLabel[i * m_perCelForRow + 1].text = m_flowerRankDic[(m_pagination.curPageNum - 1) * m_perRowForPage + i].playerName;
            m_detailLabel[i * m_perCelForRow + 2].text = m_flowerRankDic[(m_pagination.curPageNum - 1) * m_perRowForPage + i].commonNum;
            m_detailLabel[i * m_perCelForRow + 3].text = m_flowerRankDic[(m_pagination.curPageNum - 1) * m_perRowForPage + i].highGradeNum;
            m_detailLabel[i * m_perCelForRow + 4].text = m_flowerRankDic[(m_pagination.curPageNum - 1) * m_perRowForPage + i].totalValue;
            m_detailLabel[i * m_perCelForRow + 5].text = m_flowerRankDic[(m_pagination.curPageNum - 1) * m_perRowForPage + i].data;
        }
    }

    private void flipOver(bool pageUp)
    {
        // Ignored until LoadXXX has finished.
        if (!m_loadFinished)
        {
            return;
        }
        if (pageUp)
        {
            m_pagination.curPageNum--;
            // Clamped to 1..totalPageNum. Pressing at either end keeps the same page but still
            // redraws it.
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
    /// Returns the text from the first '{' through the first '}' that follows, inclusive. For
    /// example, "&lt;html&gt;{\"a\":1}&lt;/html&gt;" gives begin 6, end 12 and len 7, and the
    /// result is {"a":1}. The object must contain no nested object, because the cut stops at the
    /// first '}'.
    /// </summary>
    private string extractJson(string str) 
    {
        string val = string.Empty;
        var begin = str.IndexOf('{');
        var end = str.IndexOf('}');
        var len = end - begin + 1;
        
        var chars = new char[len];
		str.CopyTo(begin, chars, 0, len);
        
        for (int i = 0; i < len; i++) {
            val += chars[i].ToString();
        }
        return val;
    }

    //声明其为虚func,具被其派生类的override function
    /// <summary>
    /// The on show.继承窗体方法 需要先调用baseclass version
    /// </summary>
    protected override void onShow()
    {
        base.onShow();
        // Resets paging and the label counts before the coroutine reads them.
        init();
        // Started by name, which makes StopCoroutine("LoadXXX") possible.
        StartCoroutine("LoadXXX");
       
    }
    protected override void onWindowShowBefore(ObjectFading fading)
    {
        base.onWindowShowBefore(fading);
        // Lets the owner of ShowWindow react just before this window appears.
        if (m_rankingWndShow != null)
        {
            m_rankingWndShow();
        }
    }

    private void init()
    {
        m_pagination.curPageNum = 1;
        m_pagination.totalPageNum = 1;
        m_perRowForPage = 10;
        // Default for the column count; ExplainJson overwrites it once data arrives.
        m_perCelForRow = 6;
        m_index = 0;
        m_loadFinished = false;
        if (null != m_pagelabel)
        {
            m_pagelabel.text = string.Empty;
        }
    }
    public static ColloctFlowerRanking_mono instance
    {
        get
        {
            return m_instance;
        }
    }
    /// <summary>
    /// Callback invoked from onWindowShowBefore each time the window is about to show.
    /// </summary>
    public WndChangeBehav ShowWindow
    {
        set
        {
            m_rankingWndShow = value;
        }
        get
        {
            return m_rankingWndShow;
        }
    }
}
