/*
 * Builds the task and detail panel of the flower activity when it wakes. The panel has two task
 * lines, two claim buttons, an explanation button, and labels for the player name, date, total
 * value and rank figures. Values come from ColloctFlowerData: appearCurTesk reads the first two
 * tasks, and appearLabelGroup reads the rank fields. Awake fills both at once when at least two
 * tasks are already present, and both stay public for later refreshes. The explanation overlay is
 * removed by its close button, by the next createDeclare, or by the main window's before-hide hook
 * set in Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class ColloctFlowerTeskDetail_mono : MonoBehaviour
{

    private static ColloctFlowerTeskDetail_mono m_instance = null;

    private UIAtlas m_colloctFlowerAtlas;
    private List<FlowerTesk> m_teskList;
    private GameObject m_getBtn1;
    private GameObject m_getBtn2;
    private UILabel m_tesk1;
    private UILabel m_tesk2;
    /// <summary>
    /// Set to 0 in Awake and exposed read-only through TotalIntegral.
    /// </summary>
    private uint m_totalIntegral;
    private UILabel m_playerName;
    private UILabel m_curDataTime;
    private UILabel m_totalValue;
    private UILabel m_curRank;
    private UILabel m_riseNums;
    private UILabel m_frontNums;
    /// <summary>
    /// Current explanation overlay. It is null until first opened, and only one is kept at a time.
    /// </summary>
    private GameObject m_declareP;

    void Awake()
    {
        m_instance = this;
        // Requires ColloctFlower_mono to exist already, because the sprites and buttons below use
        // its atlas.
        m_colloctFlowerAtlas = ColloctFlower_mono.instance.ColloctFlowerAtlas;
        m_totalIntegral = 0;
        // Controls are built synchronously here, so the labels exist before appearCurTesk and
        // appearLabelGroup write to them.
        resLoadComplete();
        gameObject.AddComponent<ColloctFlowerProgress_mono>();
        // The activity's data that came before the panels were made (1401, 1403).
        if (ColloctFlowerData.instance.flowerTesk.Count > 1)
        {
            // appearCurTesk reads tasks 0 and 1, which is why the check above needs more than one
            // task.
            appearCurTesk();
            appearLabelGroup();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    // Use this for initialization
    void Start()
    {
        // Replaces the main window's before-hide hook with one that removes the open explanation
        // overlay.
        ColloctFlower_mono.instance.wndHideBefore = () =>
        {
            if (null != m_declareP)
            {
                GameObject.Destroy(m_declareP);
            }
        };
    }

    private void resLoadComplete()
    {
        createBgSprite();
        createLabelGroup();
        createTeskLabel();
        createGetBtn();
    }

    //创建背景
    private void createBgSprite()
    {
        NGUIComponentFactory.createSprite<UISprite>(gameObject, "leftback1", m_colloctFlowerAtlas, "leftback1",
                                                    new Vector3(0, 0, 0), UIWidget.Pivot.Center, true);
    }

    //创建文字块
    private void createLabelGroup()
    {
        m_playerName = NGUIComponentFactory.createLabel(gameObject, "playName", GlobalFont.font, new Vector3(80, 168, -1),
                                                        0, UIWidget.Pivot.Center, 18,
                                                        (uint)UiColor.white, UILabel.Effect.None, (uint)UiColor.black).GetComponent<UILabel>();
        // Left-pivoted, so a longer date grows to the right of x 175 instead of around it.
        m_curDataTime = NGUIComponentFactory.createLabel(gameObject, "curDataTime", GlobalFont.font, new Vector3(175, 168, -1),
                                                         0, UIWidget.Pivot.Left, 18,
                                                         (uint)UiColor.white, UILabel.Effect.None, (uint)UiColor.black).GetComponent<UILabel>();
        m_totalValue = NGUIComponentFactory.createLabel(gameObject, "totalValue", GlobalFont.font, new Vector3(130, 146, -1),
                                                        0, UIWidget.Pivot.Center, 18,
                                                        (uint)UiColor.yellow, UILabel.Effect.None, (uint)UiColor.black).GetComponent<UILabel>();
        m_curRank = NGUIComponentFactory.createLabel(gameObject, "curRank", GlobalFont.font, new Vector3(254, 148, -1),
                                                        0, UIWidget.Pivot.Center, 18,
                                                        (uint)UiColor.yellow, UILabel.Effect.None, (uint)UiColor.black).GetComponent<UILabel>();

        m_riseNums = NGUIComponentFactory.createLabel(gameObject, "riseNums", GlobalFont.font, new Vector3(96, 130, -1),
                                                        0, UIWidget.Pivot.Center, 18,
                                                        (uint)UiColor.yellow, UILabel.Effect.None, (uint)UiColor.black).GetComponent<UILabel>();

        m_frontNums = NGUIComponentFactory.createLabel(gameObject, "frontNums", GlobalFont.font, new Vector3(216, 130, -1),
                                                        0, UIWidget.Pivot.Center, 18,
                                                        (uint)UiColor.yellow, UILabel.Effect.None, (uint)UiColor.black).GetComponent<UILabel>();
    }

    //创建两个任务文本
    private void createTeskLabel()
    {
        // The two task lines share x 32 and sit 38 units apart.
        Vector3[] pos = new Vector3[] { new Vector3(32, 97, -1), 
                                        new Vector3(32, 59, -1) };
        m_tesk1 = NGUIComponentFactory.createLabel(gameObject, "tesk1", GlobalFont.font, pos[0],
                                                    0, UIWidget.Pivot.Left, 16,
                                                    (uint)UiColor.white, UILabel.Effect.None, (uint)UiColor.black,true).GetComponent<UILabel>();
        m_tesk2 = NGUIComponentFactory.createLabel(gameObject, "tesk2", GlobalFont.font, pos[1],
                                                    0, UIWidget.Pivot.Left, 16,
                                                    (uint)UiColor.white, UILabel.Effect.None, (uint)UiColor.black, true).GetComponent<UILabel>();
    }

    //创建领取任务物品按钮
    private void createGetBtn()
    {
        // The first two positions put the claim buttons beside the two task lines; the third
        // places the explanation button near the bottom.
        Vector3[] pos = new Vector3[] { new Vector3(261, 79, -0.5f), 
            new Vector3(261, 36, -0.5f), 
            new Vector3(75, -195, -0.5f) };
        m_getBtn1 = NGUIComponentFactory.createImageButton(gameObject, "getBtn1", m_colloctFlowerAtlas,
            "getBtn2", "getBtn1", "getBtn3",
            new Vector3(41, 17, 1), pos[0]);
        m_getBtn1.GetComponent<BoxCollider>().center = new Vector3(0, 0, -0.1f);

        m_getBtn1.AddComponent<ButtonBaseBehaviour_mono>().clickHander = (GameObject target) =>
        {
            // The first claim button sends 1 to ColloctFlowerData and the second sends 3; the
            // result arrives through ColloctFlowerData, not from this handler.
            ColloctFlowerData.instance.requestCFReward(1);
        };

        m_getBtn2 = NGUIComponentFactory.createImageButton(gameObject, "getBtn2", m_colloctFlowerAtlas,
            "getBtn2", "getBtn1", "getBtn3",
            new Vector3(41, 17, 1), pos[1]);
        m_getBtn2.GetComponent<BoxCollider>().center = new Vector3(0, 0, -0.1f);
        m_getBtn2.AddComponent<ButtonBaseBehaviour_mono>().clickHander = (GameObject target) =>
        {
            ColloctFlowerData.instance.requestCFReward(3);
        };

        NGUIComponentFactory.createImageButton(gameObject, "checkBtn2", m_colloctFlowerAtlas,
            "checkBtn2", "checkBtn1", "checkBtn3",
            new Vector3(66, 23, 1), pos[2]).AddComponent<ButtonBaseBehaviour_mono>().clickHander = (GameObject target) =>
        {
            createDeclare();
        };

    }

    public void appearLabelGroup()
    {
        m_playerName.text = GameStatics.instance.getLocalPlayer().userData.szNickName;
        // Today's local date as year-month-day, not a date from the server.
        string dataTime = System.DateTime.Now.ToString("yyyy-MM-dd");
        m_curDataTime.text = dataTime;
        // Total value and rank figures are read from ColloctFlowerData each time this runs.
        m_totalValue.text = ColloctFlowerData.instance.getTeskFlowerTotalValue().ToString();
        m_curRank.text = ColloctFlowerData.instance.curRank.ToString();
        m_riseNums.text = ColloctFlowerData.instance.raiseRank.ToString();
        // Shown as curRank minus one. For example, rank 5 shows 4 and rank 1 shows 0.
        m_frontNums.text = (ColloctFlowerData.instance.curRank - 1).ToString();
    }

    public void appearCurTesk()
    {
        // Keeps a reference to the data's task list and reads indexes 0 and 1, so the list needs
        // at least two entries.
        m_teskList = ColloctFlowerData.instance.flowerTesk;
        // The description is joined into the format string, so it must contain no '{' or '}'. The
        // result is a grey description followed by a colored count, for example "[3/10]" for
        // progress 3 of 10.
        m_tesk1.text = string.Format("[5f5f5f]" + m_teskList[0].describe + "  [ff00ff][{0}/{1}]",
                                        m_teskList[0].progress, m_teskList[0].toplimit);
        m_tesk2.text = string.Format("[5f5f5f]" + m_teskList[1].describe + "  [ff00ff][{0}/{1}]",
                                        m_teskList[1].progress, m_teskList[1].toplimit);

    }

    //显示说明

    private void createDeclare()
    {
        // Removes any earlier overlay, so repeated clicks keep only one.
        if (null != m_declareP)
        {
            GameObject.Destroy(m_declareP);
        }
        m_declareP = NGUIComponentFactory.createPanel(gameObject, "cfDeclareP", new Vector3(0, 0, -1), false);
        // The background gets a collider sized 1.45 × 1.17.
        BoxCollider boxC4 = NGUIComponentFactory.createSprite<UISprite>(m_declareP, "cfDeclare1", m_colloctFlowerAtlas, "cfDeclare1",
                                                                        new Vector3(0, 0, 0), UIWidget.Pivot.Center, true).AddComponent<BoxCollider>();
        boxC4.size = new Vector3(1.45f, 1.17f, 1);
        NGUIComponentFactory.createImageButton(m_declareP, "btnClose1", m_colloctFlowerAtlas,
            "btnClose2", "btnClose1", "btnClose3",
            new Vector3(0, 0, 1), new Vector3(233, 190, -0.5f)).AddComponent<ButtonBaseBehaviour_mono>().clickHander = (GameObject target) =>
        {
            // After Destroy, Unity's overloaded null check treats m_declareP as null, so later
            // checks skip it.
            GameObject.Destroy(m_declareP);
        };
    }

    /// <summary>
    /// Sets the image button invalid.设置为不可用状态 设置不可用的精灵为按下状态
    /// </summary>
    /// <param name="btn">Button.</param>
    /// <param name="invalidSpriteName">Invalid sprite name.</param>
    private void SetImageButtonInvalid(UIImageButton btn, string invalidSpriteName = null)
    {
        if (btn == null)
        {
            Debug.LogError("SetImageButtonInvalid error.");
            return;
        }

        // Without a name, the button's current pressed sprite is reused as the disabled look.
        if (invalidSpriteName != null)
        {
            btn.pressedSprite = invalidSpriteName;
        }
        // Normal, hover and target all show the pressed sprite, so the button looks pressed
        // whatever the pointer does.
        btn.normalSprite = btn.pressedSprite;
        btn.hoverSprite = btn.pressedSprite;
        btn.target.spriteName = btn.pressedSprite;

        // Turning off the collider stops clicks on the button.
        btn.GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// Sets the image button valid设置成可用状态.
    /// </summary>
    /// <param name="btn">Button.</param>
    /// <param name="normalSprite">Normal sprite.</param>
    /// <param name="hoverSprite">Hover sprite.</param>
    /// <param name="pressedSprite">Pressed sprite.</param>
    private void SetImageButtonValid(UIImageButton btn, string normalSprite, string hoverSprite, string pressedSprite)
    {
        if (btn == null)
        {
            Debug.LogError("SetImageButtonValid error.");
            return;
        }
        // Restores all three state sprites and shows the normal one, undoing
        // SetImageButtonInvalid.
        btn.normalSprite = normalSprite;
        btn.hoverSprite = hoverSprite;
        btn.pressedSprite = pressedSprite;
        btn.target.spriteName = normalSprite;

        btn.GetComponent<BoxCollider>().enabled = true;
    }
    /// <summary>
    /// appear the specified isActive. 显示 隐藏 控件
    /// </summary>
    /// <param name="isActive">If set to <c>true</c> is active.</param>
    public void appear(bool isActive)
    {
        // Activates or deactivates the whole panel object, including its children and the added
        // progress component.
        gameObject.SetActive(isActive);
    }


    public static ColloctFlowerTeskDetail_mono Instance
    {
        get
        {
            return m_instance;
        }
    }

    public uint TotalIntegral
    {
        get
        {
            // Returns the value Awake set; no shown code changes it afterwards.
            return m_totalIntegral;
        }
    }

}
