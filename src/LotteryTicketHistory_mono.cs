/*
 * Shows the scratch-card prize history window. Each time the window is shown, it downloads a JSON
 * record list, parses each entry into a record keyed by its position, and builds one hidden panel
 * per page of ten rows, revealing only the current page. While the request runs, the load label
 * cycles through loading dots. The left and right buttons only change pages after m_isLoadFinished
 * is set at the end of a successful load. The detail panel and all page panels are rebuilt on
 * every show and torn down after every hide, and the page counters are reset to 1 each time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 奖券历史获奖记录界面
/// </summary>
public class LotteryTicketHistory_mono : WindowBaseBehaviour_mono
{    
    //记录history的网址
    private string URL = "http://www.coinpusher-records.example/RankList/CoinPusher/Game/CoinPusherScratchCardRecord.aspx";

    //该玩家获得奖券历史记录的数据结构
    private class LotteryHistoryData
    {
        public string BonusTime;        //获奖时间
        public string PlayerName;       //玩家名字
        public string BonusName;        //获奖物品名字
        /// <summary>
        /// Holds the amount text from the reply. ExplainJson appends a colored unit word to it, so
        /// it is display text rather than a number.
        /// </summary>
        public string Bonus;            //获得数量
        /// <summary>
        /// Optional fifth field of an entry. It stays empty when the entry has only four fields, so
        /// getColor returns white and ExplainJson picks the coin suffix.
        /// </summary>
        public string BonuID;           //物品ID
        
        /// <summary>
        /// Every field starts empty, so BonuID compares as an empty string rather than null when
        /// the entry has no fifth field.
        /// </summary>
        public LotteryHistoryData()
        {
            BonusTime = string.Empty;
            PlayerName = string.Empty;
            BonusName = string.Empty;
            Bonus = string.Empty;
            BonuID = string.Empty;
        }
    }

    /// <summary>
    /// Step counter for changeLoadText. It wraps from 4 back to 0, so it picks among four loading
    /// strings.
    /// </summary>
    private int indexlabel;

    protected override int windowID
    {
        get { return 1010; }
    }

    /// <summary>
    /// Last parsed reply; it is only read inside ExplainJson.
    /// </summary>
    private JsonData m_jsonData;
    /// <summary>
    /// Keys run 0..Count-1 in reply order. An entry with no fields is skipped and takes no key,
    /// so the keys that the page loops index have no gaps.
    /// </summary>
    private Dictionary<int,LotteryHistoryData> m_LotteryHistoryBookDic = new Dictionary<int, LotteryHistoryData>();          //记录数据内容
    /// <summary>
    /// Computed by createDetailLabel from the record count and reset to 1 by destoryPlane, so it
    /// never drops below 1.
    /// </summary>
    private int m_pageNum = 1;          //界面一共显示的页目录数（每页显示10个玩家）
    /// <summary>
    /// One-based: the page shown is m_pagePlaneDic[m_curPageNum - 1]. The page buttons clamp it to
    /// 1..m_pageNum.
    /// </summary>
    private int m_curPageNum = 1;       //当前页目录索引
    /// <summary>
    /// Set only after a successful download and layout. While it is false the page buttons ignore
    /// clicks, and it stays false after a failed request.
    /// </summary>
    private bool m_isLoadFinished = false;

    private GameObject m_lotteryTicketHistoryPlane;     //窗口主平面
    private GameObject m_detailPlane;                   //显示详细记录的平面
    /// <summary>
    /// Keyed 0..m_pageNum-1. The panels are children of m_detailPlane, so destroying that plane
    /// destroys them and this dictionary only needs clearing.
    /// </summary>
    private Dictionary<int, GameObject> m_pagePlaneDic = new Dictionary<int, GameObject>();  //每个Page的平面

    private UIAtlas m_lotteryTicketAtlas;
    private UIAtlas m_commonAtlas;
    private UIAtlas m_rankingAtlas;

    /// <summary>
    /// Destroyed and recreated on each apperHistory call, so only one page label exists at a time.
    /// </summary>
    private GameObject m_pageLabel;
    private UILabel m_loadLabel;

    protected override void Awake()
    {
        base.Awake();
        gameObject.GetComponent<UIAnchor>().depthOffset = -0.3f;//低于所属组件
    }

    void Update()
    {
        // Checked every frame, so the window hides as soon as the flag turns on, even in the
        // middle of a download.
        if(LoadHandselGame.s_IsEnable)
        {
            hide();
        }
    }

    protected override void windowResLoadComplete()
    {
        base.windowResLoadComplete();

        // Each atlas is required. A missing one logs an error and returns before any panel, button
        // or label is built.
        m_lotteryTicketAtlas = SpriteAtlasManager.instance.getAtlas(213);
        if (null == m_lotteryTicketAtlas)
        {
            Debug.LogError("Error : m_lotteryTicketAtlas Atlas is not found! --- TL");
            return;
        }
        m_commonAtlas = SpriteAtlasManager.instance.getAtlas(100);
        if (null == m_commonAtlas)
        {
            Debug.LogError("Error : m_commonAtlas Atlas is not found! --- TL");
            return;
        }
        m_rankingAtlas = SpriteAtlasManager.instance.getAtlas(203);
        if (null == m_rankingAtlas)
        {
            Debug.LogError("Error : m_rankingAtlas Atlas is not found! --- TL");
            return;
        }

        GameObject tempobj = GameObject.Find("lotteryHistoryWindow");
        if (null == tempobj)
        {
            Debug.LogError("Error : tempobj(lotteryHistoryWindow) isn't find! ---TL");
        }

        // The main panel is parented to the object found above, and every other widget in this
        // window hangs below it.
        m_lotteryTicketHistoryPlane = NGUIComponentFactory.createPanel(tempobj, "topHistoryWindow(Plane)", new Vector3(0, 0, 78), false);

        // The background, buttons and load label are built once per resource load, not once per
        // show.
        createSprite();
        createButton();
        createLoadLabel();
    }

    /// <summary>
    /// 创建Sprite
    /// </summary>
    private void createSprite()
    {
        NGUIComponentFactory.createSprite<UISprite>(m_lotteryTicketHistoryPlane, "bgLotteryReward(sprite)", m_lotteryTicketAtlas, "bgreward", new Vector3(0, 0, -0.2f), UIWidget.Pivot.Center, true);
    }

    private void createButton()
    {
        //关闭按钮
        NGUIComponentFactory.createButton(m_lotteryTicketHistoryPlane, "btnClose", m_commonAtlas, "btnClose", new Vector3(26, 27, 1), new Vector3(211.1f, 201, -0.5f), true).AddComponent<ButtonBaseBehaviour_mono>().clickHander = (GameObject target) =>
        {
            hide();
        };

        //切换左页按钮
        NGUIComponentFactory.createButton(m_lotteryTicketHistoryPlane, "btnLeft", m_rankingAtlas, "leftBut", new Vector3(30, 30, 1), new Vector3(-43, -203, -0.5f), true).AddComponent<ButtonBaseBehaviour_mono>().clickHander = (GameObject target) =>
        {
            // Ignores clicks until a load completes, so the page panels exist before they are
            // toggled.
            if (!m_isLoadFinished)
                return;
            // Decrements and then clamps: on page 1 the page stays 1 and only the page label is
            // rebuilt.
            m_curPageNum--;
            if (m_curPageNum < 1)
                m_curPageNum = 1;
            apperHistory();
        };

        //切换右页按钮
        NGUIComponentFactory.createButton(m_lotteryTicketHistoryPlane, "btnRight", m_rankingAtlas, "rightBut", new Vector3(30, 30, 1), new Vector3(43, -203, -0.5f), true).AddComponent<ButtonBaseBehaviour_mono>().clickHander = (GameObject target) =>
        {
            if (!m_isLoadFinished)
                return;
            // Clamped to m_pageNum; for example, with 3 pages a click on page 3 keeps page 3.
            m_curPageNum++;
            if (m_curPageNum > m_pageNum)
                m_curPageNum = m_pageNum;
            apperHistory();
        };
    }

    private void createLoadLabel()
    {
       // The label starts empty; LoadXXX drives its text through changeLoadText.
       GameObject go = NGUIComponentFactory.createLabel(m_lotteryTicketHistoryPlane, "loadLabel(label)", GlobalFont.font, new Vector3(0, 0, -0.5f), 0, UIWidget.Pivot.Center, 15, 0xffffff00, UILabel.Effect.None, 0xff484848, true);
       m_loadLabel = go.GetComponent<UILabel>();
       m_loadLabel.text = string.Empty;
    }

    private void changeLoadText()
    {
        // Wraps after index 3. With the 0.8 s repeat set in LoadXXX, the text cycles from
        // "loading" to "loading..." every 3.2 s.
        if(indexlabel>3)
        {
            indexlabel = 0;
        }

        switch (indexlabel)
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

        indexlabel++;
    }

    private void cancelLoadText()
    {
        // Stops the repeating dot animation only if it is running, then blanks the label.
        if (IsInvoking("changeLoadText"))
        {
            CancelInvoke("changeLoadText");
        }
        m_loadLabel.text = string.Empty;
    }

    //隐藏之后再摧毁显示历史记录的平面
    protected override void onWindowHideAfter(ObjectFading fading)
    {
        // Stopping by name works because onShow started the coroutine by the same string name.
        // This keeps a reply that arrives after hiding from being processed.
        StopCoroutine("LoadXXX");
        m_isLoadFinished = false;

        // Destroys the detail panel and resets the page counters, so the next show starts from
        // page 1.
        destoryPlane();
        cancelLoadText();
    }

    protected override void onShow()
    {
        // Started by name so that onWindowHideAfter can stop it with StopCoroutine(string).
        StartCoroutine("LoadXXX");
    }

    IEnumerator LoadXXX()
    {
        // State is reset first so the page buttons stay inert during a reload.
        m_isLoadFinished = false;
        cancelLoadText();
        // Repeats every 0.8 s from now until cancelLoadText or the error branch cancels it.
        InvokeRepeating("changeLoadText", 0, 0.8f);
        //创建平面
        createPlane();

        WWW www = new WWW(URL);
        // Suspends until the request completes; nothing below runs before then.
        yield return www;
        Debug.Log("lotteryTicketHistory: " + URL + " ---TL");
        // On failure, the error text replaces the loading dots and the coroutine ends with
        // m_isLoadFinished still false, so the page buttons stay disabled.
        if (www.error != null)
        {
            Debug.LogError(www.error);
            m_loadLabel.text = www.error;
            if (IsInvoking("changeLoadText"))
            {
                CancelInvoke("changeLoadText");
            }
 
            yield break;
        }
        // Parses, builds all page panels, then reveals page 1. apperHistory needs the page panels
        // that createDetailLabel makes, so this order matters.
        ExplainJson(www.text);

        createDetailLabel();

        cancelLoadText();
        apperHistory();

        // Set last, so clicks are accepted only after every page exists.
        m_isLoadFinished = true;
    }

    /// <summary>
    /// 解析返回的Json数据
    /// </summary>
    private void ExplainJson(string text)
    {
        // The reply is expected to hold a ScratchCardDetail array of entry arrays. Fields are read
        // by position: 0 time, 1 player, 2 item name, 3 amount, and an optional 4 item ID.
        m_jsonData = JsonMapper.ToObject(text);
        m_LotteryHistoryBookDic.Clear();
        if (m_jsonData["ScratchCardDetail"].IsArray)
        {
            for (int i = 0; i < m_jsonData["ScratchCardDetail"].Count; i++)
            {
                // Fields 0 to 3 are read for any nonempty entry; only the fifth field is checked
                // before it is read.
                if (m_jsonData["ScratchCardDetail"][i].Count > 0)
                {
                    LotteryHistoryData historyData = new LotteryHistoryData();
                    historyData.BonusTime = m_jsonData["ScratchCardDetail"][i][0].ToString();
                    historyData.PlayerName = m_jsonData["ScratchCardDetail"][i][1].ToString();
                    historyData.BonusName = m_jsonData["ScratchCardDetail"][i][2].ToString();
                    historyData.Bonus = m_jsonData["ScratchCardDetail"][i][3].ToString();
                    if(m_jsonData["ScratchCardDetail"][i].Count==5)
                    {
                        historyData.BonuID = m_jsonData["ScratchCardDetail"][i][4].ToString();
                    }
                    // ID "101" gets the ticket word; any other ID, including an empty one, gets
                    // the coin word. The bracketed hex is NGUI color markup for the appended word.
                    if (historyData.BonuID=="101")
                    {
                        historyData.Bonus += "[ff0045]奖券";
                    }
                    else
                    {
                        historyData.Bonus += "[ffff00]金币";
                    }
                    
                    m_LotteryHistoryBookDic.Add(m_LotteryHistoryBookDic.Count, historyData);
                }
            }            
        }
    }    

    /// <summary>
    /// 创建Label
    /// </summary>
    private void createDetailLabel()
    {
        int numberPerPage = 10;
        if (null == m_LotteryHistoryBookDic)
        {
            Debug.LogError("Error: m_LotteryHistoryBookDic is NULL ---TL");
            return;
        }
        // Page count is Count/10 rounded up, with a minimum of 1: 25 records give 24/10 + 1 = 3
        // pages, 10 records give 1, and 0 records give -1/10 = 0, so 1 page.
        int temp = (m_LotteryHistoryBookDic.Count - 1) / numberPerPage;    //每个page显示10个人，测出总共几个page
        m_pageNum = temp > 0 ? temp + 1 : 1;

        // X positions of the four columns: player, item name, amount, time.
        float[] wXPosition = new float[4] { -163, -52, 82, 225 };
        float wYPosY = 122;
        uint color = 0xffffffff;

        m_pagePlaneDic.Clear();
        for (int i = 0; i < m_pageNum; i++)
        {
            GameObject pagePlane = NGUIComponentFactory.createPanel(m_detailPlane, "Page(plane " + i + ")", Vector3.zero, true);
            // Every page panel starts inactive; apperHistory activates one of them.
            pagePlane.SetActive(false);
            m_pagePlaneDic.Add(i, pagePlane);

            int num = 0;

            
            int amount = 0;
            // Full pages get 10 rows and the last partial page gets Count % 10, e.g. 5 rows for 25
            // records. An exact multiple of 10 never reaches the else branch for its last page,
            // because (i+1)*10 equals Count.
            if ((i+1)*numberPerPage <= m_LotteryHistoryBookDic.Count)
            {
                amount = numberPerPage;
            }
            else
            {
                amount = m_LotteryHistoryBookDic.Count % numberPerPage;
            }
            for (int j = 0; j < amount; j++)
            {
                // The record index is i*10 + j. Rows step down 32.1 units from y 122, so row 9
                // sits at 122 - 288.9 = -166.9.
                num = j % numberPerPage;
                GameObject plane = NGUIComponentFactory.createPanel(m_pagePlaneDic[i], "indexRow(plane " + j + ")", Vector3.zero, true);
                             
                int dd = 0;
                color = 0xffffffff;
                // Player name in white, centered.
                UILabel lbl = NGUIComponentFactory.createLabel(plane, "Label" + dd, GlobalFont.font, new Vector3(wXPosition[dd], wYPosY - 32.1f * num, -0.2f), 0, UIWidget.Pivot.Center, 17, color, UILabel.Effect.None, 0xff484848, true).GetComponent<UILabel>();
                lbl.text = m_LotteryHistoryBookDic[i * numberPerPage + j].PlayerName;
                dd++;
                
                // Item name, colored by its item ID through getColor.
                color =getColor(m_LotteryHistoryBookDic[i * numberPerPage + j]);
                lbl = NGUIComponentFactory.createLabel(plane, "Label" + dd, GlobalFont.font, new Vector3(wXPosition[dd], wYPosY - 32.1f * num, -0.2f), 0, UIWidget.Pivot.Center, 17, color, UILabel.Effect.None, 0xff484848, true).GetComponent<UILabel>();
                lbl.text = m_LotteryHistoryBookDic[i * numberPerPage + j].BonusName;
                dd++;
                
                color = 0xffffff00;
                // Amount and time are right-pivoted, so they line up at their right edges on x 82
                // and x 225.
                lbl = NGUIComponentFactory.createLabel(plane, "Label" + dd, GlobalFont.font, new Vector3(wXPosition[dd], wYPosY - 32.1f * num, -0.2f), 0, UIWidget.Pivot.Right, 17, color, UILabel.Effect.None, 0xff484848, true).GetComponent<UILabel>();
                lbl.text = m_LotteryHistoryBookDic[i * numberPerPage + j].Bonus;
                dd++;
                
                color = 0xffffffff;
                lbl = NGUIComponentFactory.createLabel(plane, "Label" + dd, GlobalFont.font, new Vector3(wXPosition[dd], wYPosY - 32.1f * num, -0.2f), 0, UIWidget.Pivot.Right, 17, color, UILabel.Effect.None, 0xff484848, true).GetComponent<UILabel>();
                lbl.text = m_LotteryHistoryBookDic[i * numberPerPage + j].BonusTime;
            }
        }
    }

    private uint getColor(LotteryHistoryData data)
    {
        uint color = 0xffffffff;
        // Stays white unless the record has one of the item IDs listed below; an empty ID skips
        // the switch entirely.
        if (string.Empty != data.BonuID)
        {
            switch (data.BonuID)
            {
                case "6":
                    color = 0xFF00FF00;
                    break;
                case "7":
                    color = 0xFFFF00FF;
                    break;
                case "8":
                    color = 0xFF00FFFF;
                    break;
                case "101":
                    color = 0xFFFF0045;
                    break;
                default:
                    color = 0xFFffffff;
                    break;
            }
        }
        return color;
    }

    private void _apperPageLabel()
    {
        // Replaces any previous label so only one page label exists. For example, it reads "2/3"
        // on the second of three pages.
        if (null!=m_pageLabel)
        {
            Destroy(m_pageLabel);
            m_pageLabel = null;
        }
        m_pageLabel = NGUIComponentFactory.createLabel(m_detailPlane, "pageLabel(label)", GlobalFont.font, new Vector3(0, -203, -0.2f), 0, UIWidget.Pivot.Center, 18, 0xffffffff, UILabel.Effect.None, 0xff484848, true);
        UILabel label = m_pageLabel.GetComponent<UILabel>();
        label.text = m_curPageNum.ToString() + '/' + m_pageNum;        
    }

    /// <summary>
    /// 显示历史记录
    /// </summary>
    private void apperHistory()
    {
        // There is nothing to show until LoadXXX has created the detail panel.
        if (null == m_detailPlane)
        {
            return;
        }
        if (0 != m_pagePlaneDic.Count)
        { 
           // Activates only the page at index m_curPageNum - 1 and hides the rest.
           for(int i=0;i<m_pageNum;++i)
           {
               if(i==m_curPageNum-1)
               {
                   m_pagePlaneDic[i].SetActive(true);
               }
               else
               {
                   m_pagePlaneDic[i].SetActive(false);
               }
           }
        }
        //改变“页数”字符
        _apperPageLabel();
    }

    private void createPlane()//切换的时候会隐藏现有所有的页。
    {
        // Clears the previous pages and counters first, then makes an empty detail panel under the
        // main panel.
        destoryPlane();
        m_detailPlane = NGUIComponentFactory.createPanel(m_lotteryTicketHistoryPlane, "HistoryDetail(plane)", new Vector3(0, 0, -0.5f), true);
    }

    private void destoryPlane()
    {
        if(null!=m_pagePlaneDic)
        {
            m_pagePlaneDic.Clear();
        }
        if (null!=m_detailPlane)
        {
            // Destroying the detail panel takes every page and row panel with it.
            Destroy(m_detailPlane);
            m_detailPlane = null;
        }
        m_curPageNum = 1;
        m_pageNum = 1;
    }

    private string extractJson(string str)
    {
        string temp = string.Empty;
        int i = str.IndexOf('{');
        int j = str.IndexOf('}');
        int HowManykeys = j - i + 1;
        char[] a = new char[HowManykeys];//用来存储字符串i到j的字符      
        str.CopyTo(i, a, 0, HowManykeys);//复制   
        for (int k = 0; k < HowManykeys; k++)
        {
            temp += a[k].ToString();            //输出字符数组
        }

        return temp;
    }
}
