/*
 * Draws the flower camp screen: two vertical progress bars for task 'A' and task 'B', each with a
 * thumb panel that rides the bar, plus gift-box sprites and number labels at fixed counts along
 * each bar. A flower count becomes a bar fill by piecewise-linear interpolation over the anchors
 * built in initPosY. The thumb's y is placed at the same fraction of the bar height. Flower icons
 * come from ColloctFlowerData.instance.teskFlower: odd flowerKey icons attach to the thumb of
 * their task's bar, and even ones sit at a fixed spot above it. refresh repeats the dynamic part
 * that Awake builds, and hovering an icon opens a details panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 鲜花营屏幕界面
/// </summary>
public class ColloctFlowerProgress_mono : MonoBehaviour
{
    /// <summary>
    /// The thumb's y is m_button + m_high * fill, so fill 0 puts it at the bottom of the bar.
    /// </summary>
    private  const float m_button = -174;     //滑条下位置对应的值
    /// <summary>
    /// Divisor in initPosY that turns a y position into a 0-1 fill.
    /// </summary>
    private const float m_high = 265;         //滑条总长度

    private static ColloctFlowerProgress_mono m_instance;     //share handle
    private UIAtlas m_colloctFlowerAtlas;                     //图集
    private GameObject m_fSider;
    private List<GiftBoxData> m_giftBoxList;                  //礼品盒链表
    /// <summary>
    /// Anchors keyed 0-9 in increasing mark order; lerpSliderValue walks them by key.
    /// </summary>
    private Dictionary<int, SliderPosData> m_fLerpPos;        //当前滑条位置描点集合
    /// <summary>
    /// Replaced with ColloctFlowerData.instance.teskFlower on each calculateSiderPos; each entry
    /// also caches its icon, hover panel and attributes.
    /// </summary>
    private List<TeskFlowerData> m_teskFlower;                //鲜花数据

    private ProgressBar m_progressBar1;                       //鲜花营第一个滑条
    private ProgressBar m_progressBar2;                       //鲜花营第二个滑条
    /// <summary>
    /// Icons from the last build, kept so refresh can destroy them before making new ones.
    /// </summary>
    private List<GameObject> m_flowerObjs;                    //当前的鲜花图标

    /// <summary>
    /// One anchor: a flower count (mark) and the bar fill (sliderValue) at which that count is
    /// drawn.
    /// </summary>
    private struct SliderPosData
    {
        public int key;
        public int mark;
        public float sliderValue;
    }

    /// <summary>
    /// Pairs a bar's slider with its thumb panel; key is 1 for the task 'A' bar and 2 for the task
    /// 'B' bar.
    /// </summary>
    private class ProgressBar
    {
        public UISlider slider;
        public GameObject thumb;
        public int key;
    }

    /// <summary>
    /// initPosY must run before createProgress, which reads the anchors; createProgress also loads
    /// m_teskFlower, which the last line needs to collect the icons.
    /// </summary>
    private void Awake()
    {
        m_instance = this;
        m_colloctFlowerAtlas = ColloctFlower_mono.instance.ColloctFlowerAtlas;

        m_giftBoxList = new List<GiftBoxData>();
        m_progressBar1 = new ProgressBar();
        m_progressBar2 = new ProgressBar();
        
        initPosY();
        createGiftBox();
        crateLabelGroup();
        createProgress();
        m_flowerObjs = m_teskFlower.ConvertAll(data => data.obj);
    }

    /// <summary>
    /// 收到鲜花数据后刷新：旧的鲜花图标换成新的，滑条移到新的数量
    /// </summary>
    public void refresh()
    {
        // Only the icons are destroyed; the bars, thumbs, gift boxes and labels from Awake are
        // reused.
        foreach (GameObject obj in m_flowerObjs)
        {
            Destroy(obj);
        }
        // Reloads the flower list and moves both bars before the icons are rebuilt from it.
        calculateSiderPos();
        createCurFlowewr();
        m_flowerObjs = m_teskFlower.ConvertAll(data => data.obj);
    }

    void Update()
    {
    }

    /// <summary>
    /// 创建滑条
    /// </summary>
    void createProgress()
    {        
        // The bar is anchored at its bottom y of -174 with height 265 and fills vertically; its
        // thumb panel starts 35 units to the left at the same y.
        m_progressBar1.slider = NGUIComponentFactory.createProgressBar2(gameObject, "flowerBar1", new Vector3(1, 1, 1), new Vector3(-218, m_button, -0.5f),
            new Vector2(26, m_high), "flowerBar", new Vector3(26, m_high, 1), new Vector3(0, 0, 0), m_colloctFlowerAtlas, UIFilledSprite.FillDirection.Vertical, UIWidget.Pivot.Bottom ).GetComponent<UISlider>();
        m_progressBar1.thumb = NGUIComponentFactory.createPanel(gameObject, "flowerSlider1", new Vector3(-253, m_button, -0.5f));
        NGUIComponentFactory.createSprite<UISprite>(m_progressBar1.thumb, "moveBk", m_colloctFlowerAtlas, "moveBk", Vector3.zero, UIWidget.Pivot.Center, true);
        m_progressBar1.key = 1;

        m_progressBar2.slider = NGUIComponentFactory.createProgressBar2(gameObject, "flowerBar2", new Vector3(1, 1, 1), new Vector3(-93, m_button, -0.5f),
            new Vector2(26, m_high), "flowerBar", new Vector3(26, m_high, 1), new Vector3(0, 0, 0), m_colloctFlowerAtlas, UIFilledSprite.FillDirection.Vertical, UIWidget.Pivot.Bottom).GetComponent<UISlider>();
        m_progressBar2.thumb = NGUIComponentFactory.createPanel(gameObject, "flowerSlider2", new Vector3(-128, m_button, -0.5f));
        NGUIComponentFactory.createSprite<UISprite>(m_progressBar2.thumb, "moveBk", m_colloctFlowerAtlas, "moveBk", Vector3.zero, UIWidget.Pivot.Center, true);
        m_progressBar2.key = 2;
        // calculateSiderPos needs both sliders and thumbs, so it runs only after both bars exist.
        calculateSiderPos();

        createCurFlowewr();
    }
    /// <summary>
    /// Only odd flowerKey entries move a bar, and their teskKey picks which one. Example: getNum 2
    /// gives fill ≈ 0.157 and thumb y = -174 + 41.5 = -132.5.
    /// </summary>
    private void calculateSiderPos()
    {
        m_teskFlower = ColloctFlowerData.instance.teskFlower;
        foreach (TeskFlowerData data in m_teskFlower)//查找当前鲜花的滑条位置
        {
            if (data.flowerKey % 2 == 1)
            {            
                switch (data.teskKey)
                {
                    case 'A':
                        m_progressBar1.slider.sliderValue = lerpSliderValue(data.getNum);
                        m_progressBar1.thumb.transform.localPosition = new Vector3(m_progressBar1.thumb.transform.localPosition.x, m_button + m_high * m_progressBar1.slider.sliderValue, m_progressBar1.thumb.transform.localPosition.z);
                        break;
                    case 'B':
                        m_progressBar2.slider.sliderValue = lerpSliderValue(data.getNum);
                        m_progressBar2.thumb.transform.localPosition = new Vector3(m_progressBar2.thumb.transform.localPosition.x, m_button + m_high * m_progressBar2.slider.sliderValue, m_progressBar2.thumb.transform.localPosition.z);
                        break;
                    default:
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Walks the anchors in increasing mark order. An exact mark returns its stored fill; otherwise
    /// the first larger mark is blended with the one before it. Example: mark 2 lies halfway
    /// between 1 (fill 25/265) and 3 (fill 58/265), giving 41.5/265 ≈ 0.157. Counts above 20 reach
    /// the error log and return 0.
    /// </summary>
    private float lerpSliderValue(int mark)
    {
        for (int i = 0; i < m_fLerpPos.Count; i++)
        {
            if (mark == m_fLerpPos[i].mark)
            {
                return m_fLerpPos[i].sliderValue;
            }

            if (mark < m_fLerpPos[i].mark)
            {               
                float rateVal = (float)(mark - m_fLerpPos[i - 1].mark) / (m_fLerpPos[i].mark - m_fLerpPos[i - 1].mark);
                return Mathf.Lerp(m_fLerpPos[i - 1].sliderValue, m_fLerpPos[i].sliderValue, rateVal);
            }
        }

        Debug.LogError("progressBar: SliderValue is error ! -- TL ");
        return 0.0f;
    }

    /// <summary>
    /// 创建当前鲜花items
    /// </summary>
    private void createCurFlowewr()
    {
        // Looks up attributes only once per entry; entries that already carry them keep theirs.
        foreach (TeskFlowerData data in m_teskFlower)
        {
            if (data.flowerAttribute != null)
            {

            }
            else
            {
                data.flowerAttribute = colloctFlowerString.instance.getFlowerAttribute(data.flowerKey);
            }
        }

        foreach (TeskFlowerData data in m_teskFlower)
        {
            // Even keys get a 64x64 icon at a fixed point above their bar; odd keys get a 30x30
            // icon inside the thumb, so it moves with the bar.
            switch (data.teskKey)
            {
                case 'A':
                    if (data.flowerKey % 2 == 0)/// 双数
                    {
                        data.obj = NGUIComponentFactory.createSprite<UISprite>(gameObject, data.flowerAttribute.spriteName[0], m_colloctFlowerAtlas, data.flowerAttribute.spriteName[0],
                            new Vector3(64, 64, 1), new Vector3(-211, 133, -0.5f), UIWidget.Pivot.Center, false);                    
                    }
                    if (data.flowerKey % 2 == 1)/// 单数
                    {
                        data.obj = NGUIComponentFactory.createSprite<UISprite>(m_progressBar1.thumb, data.flowerAttribute.spriteName[0], m_colloctFlowerAtlas, data.flowerAttribute.spriteName[0],
                            new Vector3(30, 30, 1), new Vector3(0, 0, -0.3f), UIWidget.Pivot.Center, false);
                    }
                    break;
                case 'B':
                    if (data.flowerKey % 2 == 0)/// 双数
                    {
                        data.obj = NGUIComponentFactory.createSprite<UISprite>(gameObject, data.flowerAttribute.spriteName[0], m_colloctFlowerAtlas, data.flowerAttribute.spriteName[0],
                            new Vector3(64, 64, 1), new Vector3(-86, 133, -0.5f), UIWidget.Pivot.Center, false);
                    }
                    if (data.flowerKey % 2 == 1)/// 单数
                    {
                        data.obj = NGUIComponentFactory.createSprite<UISprite>(m_progressBar2.thumb, data.flowerAttribute.spriteName[0], m_colloctFlowerAtlas, data.flowerAttribute.spriteName[0],
                            new Vector3(30, 30, 1), new Vector3(0, 0, -0.3f), UIWidget.Pivot.Center, false);
                    }
                    break;
                default:
                    break;
            }
        }
        // Colliders are added only after every icon exists.
        addCollider();
    }

    /// <summary>
    /// Gives each icon hover handlers that find the matching entry by comparing its obj with the
    /// hovered object.
    /// </summary>
    private void addCollider()
    {
        foreach (TeskFlowerData data in m_teskFlower)
        {
            AddBoxColliderBehaviour_mono addBoxCollider = data.obj.AddComponent<AddBoxColliderBehaviour_mono>();

            addBoxCollider.hoverOver = (GameObject target) =>
            {
                foreach (TeskFlowerData flower in m_teskFlower)
                {
                    // The null check stops repeated hover events from stacking panels; the panel
                    // goes under the icon's parent, 130 units right of and 85 below the icon.
                    if (target == flower.obj && null == flower.plane )
                    {
                        flower.plane = NGUIComponentFactory.createPanel(target.transform.parent.gameObject, target.name + "_explain", new Vector3(target.transform.localPosition.x + 130, target.transform.localPosition.y - 85, -1.5f), false);
                        NGUIComponentFactory.createSprite<UISprite>(flower.plane, "attributeBg", m_colloctFlowerAtlas, "attributeBg", Vector3.zero, UIWidget.Pivot.Center, true);
                        // 鲜花名称
                        NGUIComponentFactory.createLabel(flower.plane, "flowerName", GlobalFont.font, new Vector3(-103, 67, -1), 0, UIWidget.Pivot.Left, 18, 0xFFFFFFFF, UILabel.Effect.None, GlobalFont.effectColor).GetComponent<UILabel>().text = flower.flowerAttribute.name;
                        // 鲜花属性                       
                        NGUIComponentFactory.createLabel(flower.plane, "flowerAtb", GlobalFont.font, new Vector3(0, 20, -1), 0, UIWidget.Pivot.Center, 17, 0xFFFFFFFF, UILabel.Effect.None, 0xFFFFFFFF).GetComponent<UILabel>().text = flower.flowerAttribute.describe;
                        // 价值
                        NGUIComponentFactory.createLabel(flower.plane, "worth", GlobalFont.font, new Vector3(-40, -63, -1), 0, UIWidget.Pivot.Center, 20, 0xFFFFFFFF, UILabel.Effect.None, GlobalFont.effectColor).GetComponent<UILabel>().text = "价值:" + flower.flowerAttribute.worth;
                        // The count is read when the panel opens, so it shows the getNum current
                        // at that moment.
                        NGUIComponentFactory.createLabel(flower.plane, "number", GlobalFont.font, new Vector3(40, -63, -1), 0, UIWidget.Pivot.Center, 20, 0xFFFFFFFF, UILabel.Effect.None, GlobalFont.effectColor).GetComponent<UILabel>().text = "数量:" + flower.getNum;
                    }
                }
            };
            addBoxCollider.hoverOut = (GameObject target) =>
            {
                foreach (TeskFlowerData flower in m_teskFlower)
                {
                    // Clearing plane lets the next hover build a fresh panel.
                    if (target == flower.obj && null != flower.plane)
                    {
                        GameObject.Destroy(flower.plane);
                        flower.plane = null;
                    }
                }
            };
        }

    }
    /// <summary>
    /// 创建礼品盒
    /// </summary>
    private void createGiftBox()
    {
        // Builds 16 gift boxes, eight per bar at the counts listed in num, stored at index i * 8 +
        // j for bar i and position j.
        int[][] num = new int[][]{
            new int[]{ 1, 3, 5, 7, 9, 11, 14, 17 },
            new int[]{ 1, 3, 5, 7, 9, 11, 14, 17 }
        };

        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                GiftBoxData data = new GiftBoxData();
                data.giftBox = null;
                data.isOpen = (UnityEngine.Random.Range(0, 2) == 1 ? true : false);
                data.isOpen = true;
                data.mark1 = i;
                data.mark2 = num[i][j];
                m_giftBoxList.Add(data);
            }
        }

        // Box x is -184 for bar 1 and -59 for bar 2; the y values rise from -144 to 82 along with
        // the counts.
        Vector3[][] pos = new Vector3[][]{
            new Vector3[]{new Vector3(-184, -144, -0.5f), new Vector3(-184, -112, -0.5f), new Vector3(-184, -79, -0.5f), new Vector3(-184, -47, -0.5f), new Vector3(-184, -15, -0.5f), new Vector3(-184, 17, -0.5f), new Vector3(-184, 50, -0.5f), new Vector3(-184, 82, -0.5f)},
            new Vector3[]{new Vector3(-59, -144, -0.5f), new Vector3(-59, -112, -0.5f), new Vector3(-59, -79, -0.5f), new Vector3(-59, -47, -0.5f), new Vector3(-59, -15, -0.5f), new Vector3(-59, 17, -0.5f), new Vector3(-59, 50, -0.5f), new Vector3(-59, 82, -0.5f)}
        };

        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                // Closed boxes use the giftboxcolse sprite, and open ones use giftboxopen.
                string name = "giftboxcolse";
                if (m_giftBoxList[i * 8 + j].isOpen == true)
                {
                    name = "giftboxopen";
                }
                m_giftBoxList[i * 8 + j].giftBox = NGUIComponentFactory.createSprite<UISprite>(gameObject, "giftBox", m_colloctFlowerAtlas, name,
                    pos[i][j], UIWidget.Pivot.Center, true);
            }
        }

    }
    /// <summary>
    /// 创建靓图标签组
    /// </summary>
    private void crateLabelGroup()
    {
        // Writes the same eight counts as number labels, each placed 16 units left of and 10 below
        // its gift box.
        int[][] num = new int[][]{
            new int[]{ 1, 3, 5, 7, 9, 11, 14, 17 },
            new int[]{ 1, 3, 5, 7, 9, 11, 14, 17 }
        };
        Vector3[][] pos = new Vector3[][]{
            new Vector3[]{new Vector3(-200, -154, -1), new Vector3(-200, -122, -1), new Vector3(-200, -89, -1), new Vector3(-200, -57, -1), new Vector3(-200, -25, -1), new Vector3(-200, 7, -1), new Vector3(-200, 40, -1), new Vector3(-200, 72, -1)},
            new Vector3[]{new Vector3(-75, -154, -1), new Vector3(-75, -122, -1), new Vector3(-75, -89, -1), new Vector3(-75, -57, -1), new Vector3(-75, -25, -1), new Vector3(-75, 7, -1), new Vector3(-75, 40, -1), new Vector3(-75, 72, -1)}
        };

        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < 8; j++)
            {                
                NGUIComponentFactory.createLabel(gameObject, "flowerNum", GlobalFont.font, pos[i][j], 0, UIWidget.Pivot.Left, 18,  0xFFFFFFFF, UILabel.Effect.None, GlobalFont.effectColor).GetComponent<UILabel>().text = num[i][j].ToString();
            }
        }
    }

    /// <summary>
    /// 滑条 鲜花 标签 位置描点计算
    /// </summary>
    private void initPosY()
    {
        // Builds ten anchors that pair counts 0 to 20 with a y on the bar. The first y equals
        // m_button and the last is 91 = -174 + 265, so fills run from 0 to 1. The eight counts in
        // between are the ones crateLabelGroup labels.
        m_fLerpPos = new Dictionary<int,SliderPosData>();

        int[] Mark = new int[] { 0, 1, 3, 5, 7, 9, 11, 14, 17, 20 };
        float[] posY = new float[] {m_button, -149, -116, -84, -52, -20, 13, 45, 78, 91 };
        float[] sliderValue = new float[10]; 

        for (int i = 0; i < 10; i++)
        {
            // Example: y -149 gives (-149 + 174) / 265 ≈ 0.094.
            sliderValue[i] = (posY[i] - m_button) / m_high;
        }
                
        for (int i = 0; i < 10; i++)
        {
            SliderPosData data;
            data = new SliderPosData();
            data.mark = Mark[i];
            data.sliderValue = sliderValue[i];
            // Keys 0-9 follow increasing mark, which lerpSliderValue depends on.
            m_fLerpPos.Add(i, data); 
        }


    }
    /// <summary>
    /// 实例句柄
    /// </summary>
    public static ColloctFlowerProgress_mono Instance
    {
        // Set in Awake; returns the most recently awakened instance.
        get
        {
            return m_instance;
        }
    }
}
