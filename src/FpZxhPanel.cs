/*
 * Rolls three text sprites vertically inside a soft-clipped 35×38 window until a chosen one stops
 * in view. The slots are y 38 above the window, y 0 inside it and y -38 below it. Start sets
 * Playing, takes the result index from BookMakerState and launches all three position tweens.
 * Every tween completion is counted, and once all three are done their targets rotate one slot for
 * the next step. An external caller must drive Update, which accumulates run time while Playing.
 * After 5 s the roll stops on the step where the result sprite sits at y 0, then optionally
 * highlights the result and plays its sound.
 */
using UnityEngine;

public class FpZxhPanel
{
    private const float Duration = 0.3f;
    private const float PlayTime = 5; //走多久
    private TweenPosition[] m_tpArray;
    private UIAtlas m_fpAtlas;//森林派对资源图集
    private GameObject m_zxhPanel;

    /// <summary>
    /// Indexes m_tpArray, so BookMakerState must be 1 to 3. For example, state 2 gives index 1, the
    /// hText sprite.
    /// </summary>
    private int m_retIndex = 0;//结果
    /// <summary>
    /// Counts finished tweens in the current step and is cleared once all three are in.
    /// </summary>
    private int m_countTp = 0;

    private State_E m_state;
    private float m_runTime = 0;//运行时间
    private UIPanel m_scrollPanel;
    public FpZxhPanel(GameObject parentPanel)
    {
        m_state = State_E.Null;

        m_fpAtlas = SpriteAtlasManager.instance.getAtlas(SpriteAtlasManager.FP_GAME_ATLAS);
        m_zxhPanel = NGUIComponentFactory.createPanel(parentPanel, "ZxhPanel", new Vector3(-126.36f, -32.29239f, 3f));
        NGUIComponentFactory.createSprite<UISprite>(m_zxhPanel, "topBg", m_fpAtlas, "topBg", new Vector3(794, 93, 1), new Vector3(10.80763f, -14.2981f, 3f));
        
        //滚动
        m_scrollPanel = NGUIComponentFactory.createPanel(m_zxhPanel, "rankScrollPanel", new Vector3(13.57561f, -2.59787f, 0)).GetComponent<UIPanel>();
        m_scrollPanel.clipping = UIDrawCall.Clipping.SoftClip;
        // The 38-high clip matches the 38-unit slot spacing, so only the sprite at y 0 is visible.
        m_scrollPanel.clipRange = new Vector4(0, 0, 35, 38);
        m_scrollPanel.clipSoftness = Vector2.one;

		m_tpArray = new TweenPosition[3];
		GameObject tsObj = null;
		tsObj = NGUIComponentFactory.createSprite<UISprite>(m_scrollPanel.gameObject, "zText", m_fpAtlas, 
            "zText", new Vector3(33, 36, 1), new Vector3(0, 0, 0), UIWidget.Pivot.Center);
		m_tpArray[0] = tsObj.AddComponent<TweenPosition>();
		m_tpArray[0].from = new Vector3(0, 0, 0);
		m_tpArray[0].to = new Vector3(0, 38, 0);
		m_tpArray[0].duration = Duration;
		m_tpArray[0].onFinishedAndDisabled = onFinishedTp;
		m_tpArray[0].method = UITweener.Method.Linear;
		m_tpArray[0].updateFactor = MathUtils.LinearLerp;
		m_tpArray[0].enabled = false;

		tsObj = NGUIComponentFactory.createSprite<UISprite>(m_scrollPanel.gameObject, "hText", m_fpAtlas, 
            "hText", new Vector3(33, 36, 1), new Vector3(0, -38, 0), UIWidget.Pivot.Center);
		m_tpArray[1] = tsObj.AddComponent<TweenPosition>();
		m_tpArray[1].from = new Vector3(0, -38, 0);
		m_tpArray[1].to = new Vector3(0, 0, 0);
		m_tpArray[1].duration = Duration;
		m_tpArray[1].onFinishedAndDisabled = onFinishedTp;
		m_tpArray[1].method = UITweener.Method.Linear;
		m_tpArray[1].updateFactor = MathUtils.LinearLerp;
		m_tpArray[1].enabled = false;

		tsObj = NGUIComponentFactory.createSprite<UISprite>(m_scrollPanel.gameObject, "xText", m_fpAtlas, 
            "xText", new Vector3(33, 36, 1), new Vector3(0, 38, 0), UIWidget.Pivot.Center);
		m_tpArray[2] = tsObj.AddComponent<TweenPosition>();
		m_tpArray[2].from = new Vector3(0, 38, 0);
		m_tpArray[2].to = new Vector3(0, -38, 0);
		// A near-zero duration makes this sprite's move from the top slot to the bottom slot an
		// instant wrap rather than a visible slide.
		m_tpArray[2].duration = 0.00001f;
		m_tpArray[2].onFinishedAndDisabled = onFinishedTp;
		m_tpArray[2].method = UITweener.Method.Linear;
		m_tpArray[2].updateFactor = MathUtils.LinearLerp;
		m_tpArray[2].enabled = false;
    }

    public void Start()
    {
        m_state = State_E.Playing;
        m_retIndex = ForestPartyManager.instance.m_data.gameRetData.BookMakerState - 1;
        m_runTime = 0;

        startMove();
    }


    public void Update()
    {
        if (m_state == State_E.Null)
        {
            return;
        }

        if (m_state == State_E.Playing)
        {
            // Run time advances only while Playing. Finished is turned into Null on the next call,
            // after which Update does nothing until Start runs again.
            m_runTime += Time.deltaTime;
        }
        else if (m_state == State_E.Finished)
        {
            m_state = State_E.Null;
        }
    }

    private void startMove()
    {
        for (int i = 0; i < m_tpArray.Length; i++)
        {
            m_tpArray[i].Play(true);
            // Reset after Play rewinds each tween so it starts again from its current from value.
            m_tpArray[i].Reset();
        }
    }

    private void onFinishedTp(UITweener tween)
    {
        m_countTp++;
        if (m_countTp != m_tpArray.Length)
        {
            return;
        }
        m_countTp = 0;

        //转换from和to
        Vector3 oldTop = m_tpArray[0].to;
        // Each sprite moves one slot up and the top one wraps to the bottom. Trace after the first
        // step: the to values are 38, 0 and -38. Sprite 0 goes 38 to -38, sprite 1 goes 0 to 38
        // and sprite 2 goes -38 to 0.
        m_tpArray[0].from = m_tpArray[0].to;
        m_tpArray[0].to = m_tpArray[2].to;

        Vector3 oldMiddle = m_tpArray[1].to;
        m_tpArray[1].from = m_tpArray[1].to;
        m_tpArray[1].to = oldTop;

        m_tpArray[2].from = m_tpArray[2].to;
        m_tpArray[2].to = oldMiddle;

        for (int i = 0; i < m_tpArray.Length; i++)
        {
            m_tpArray[i].duration = Duration;

            // A downward move is always the top-to-bottom wrap, so it is made instant. Upward
            // moves keep the 0.3 s duration.
            if (m_tpArray[i].from.y > m_tpArray[i].to.y)
            {
                m_tpArray[i].duration = 0.00001f;
            }
        }

        //时间到
        if (m_runTime >= PlayTime)
        {
            //查看是否是结果
            float result = m_tpArray[m_retIndex].gameObject.transform.localPosition.y;
            if (Mathf.Abs(result) < 0.001f)
            {
                //结果到了
                m_state = State_E.Finished;

                string resSound = string.Empty;
                // State 1 and state 2 have their own sounds, and any other value uses the third.
                switch (ForestPartyManager.instance.m_data.gameRetData.BookMakerState)
                {
                    case 1:
                        {
                            resSound = "zhuang.mp3";
                        }
                        break;
                    case 2:
                        {
                            resSound = "he.mp3";
                        }
                        break;
                    default:
                        {
                            resSound = "xian.mp3";
                        }
                        break;
                }

                // The state becomes Finished either way. The highlight and sound happen only while
                // the manager's IsShow is set.
                if (ForestPartyManager.instance.IsShow)
                {
                    highlightCurItem();
                    AudioManager.instance.PlayAudio(resSound, 0f, false, 0f, false);
                }
            }
            else
            {
                startMove();
            }
        }
        else
        {
            startMove();
        }
    }

    private void highlightCurItem()
    {
        // The item is found by name, for example state 2 gives "otherBetPanel1".
        string itemName = string.Format("otherBetPanel{0}", ForestPartyManager.instance.m_data.gameRetData.BookMakerState - 1);
        GameObject item = GameObject.Find(itemName);
        UIAtlas fpAtlas = SpriteAtlasManager.instance.getAtlas(SpriteAtlasManager.FP_GAME_ATLAS);
        ForestPartyMisc.highlightCurItem(item, fpAtlas, "zhxBtn2", new Vector3(159, 46, 1), new Vector3(0, 0, -1), 25f);
    }

    private enum State_E
    {
        Null = 0,
        Playing = 1,//正在运行
        Finished = 2,
    }
}
