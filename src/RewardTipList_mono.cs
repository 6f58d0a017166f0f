/*
 * Shows reward tips that fade in, slide into a column, and later fade out and get destroyed.
 * createRewardTip builds a panel with a background sprite and a label, and appends it to
 * m_AddList. The tip's alpha tween runs first, and its finish callback starts a position tween
 * toward a slot below m_endPos, chosen from the list count. When a tip reaches the top slot,
 * separate waits m_duration seconds, then moves that tip (or every tip sharing its mark) into
 * m_SubList, and fadeAndDestroy fades those out. After onRemove destroys the last fading tip, the
 * remaining tips slide up to slots 0, 1, 2 and so on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Awake stores the last awakened component as the static instance; the getter returns null until
/// an Awake has run.
/// </summary>
public class RewardTipList_mono : MonoBehaviour {

    private static RewardTipList_mono m_instance=null;

    public static RewardTipList_mono instance
    {
        get
        {
            return m_instance;
        }
    }

    //tween
    private TweenPosition m_tweenPos = null;
    private TweenAlpha m_tweenApha = null;

    /// <summary>
    /// Top slot of the column: tip n (0-based) settles at y = m_endPos.y - n * 46. Every
    /// createRewardTip call overwrites both positions, so all tips share the latest values.
    /// </summary>
    private Vector3 m_endPos;
    private Vector3 m_startPos;

    /// <summary>
    /// Remove_One retires only the tip that reached the top; Remove_Group retires every tip whose
    /// mark equals that tip's mark.
    /// </summary>
    public enum TipRemoveMode
    {
        Remove_One = 1,
        Remove_Group = 2,
    }

    /// <summary>
    /// Pairs a tip's root panel with the caller's group mark; the lookup helpers match tips by
    /// comparing the panel object.
    /// </summary>
    private class RewardTipData
    {
        public GameObject plane = null;
        public int mark = 0;
    }


    /// <summary>
    /// Tips shown or moving, in creation order; a tip's index decides its slot. m_SubList holds the
    /// tips being faded out, and it must empty before the rest move up.
    /// </summary>
    private List<RewardTipData> m_AddList = null;
    private List<RewardTipData> m_SubList = null;

    private TipRemoveMode m_removeMode = TipRemoveMode.Remove_One;
    private float m_duration = 1f;

    void Awake()
    {
        m_instance = this;

        m_endPos = Vector3.zero;
        m_startPos = Vector3.zero;
        m_AddList = new List<RewardTipData>();
        m_SubList = new List<RewardTipData>();

        m_removeMode = TipRemoveMode.Remove_One;
        m_duration = 1f;
    }

    /// <summary>
    /// Both values persist for later tips. The mode is read only after separate's wait, so a change
    /// here also affects tips already waiting.
    /// </summary>
    public void setRewardTipMode( TipRemoveMode removeMode  ,  float duration )
    {
        m_removeMode = removeMode;
        m_duration = duration;
    }

    /// <summary>
    /// The tip is added to m_AddList before addTween runs, so downEndPos counts it: with two tips
    /// already listed and endPos.y = 100, the new one targets y = 100 - 2*46 = 8.
    /// </summary>
    public void createRewardTip(UIAtlas atlas, string bgSpriteName, string strReward, Vector3 strPos,Vector3 startPos,Vector3 endPos , int mark=0 , UIWidget.Pivot  pivot =UIWidget.Pivot.Center)
    {
        //预制体 ---只含背景精灵

        m_startPos = startPos;
        m_endPos = endPos;

        RewardTipData temp = new RewardTipData();
        temp.mark = mark;
        temp.plane = NGUIComponentFactory.createPanel(gameObject, "RewardPlane", m_startPos, false);
        m_AddList.Add(temp);

        //设置精灵
        createBgSprite(temp.plane, atlas, bgSpriteName);
        //设置奖励文本
        createRewardLabel(temp.plane, strReward,strPos,pivot );//写死字体 颜色 描边 大小
        //上升动画
        addTween(temp.plane); 
    }

    /// <summary>
    /// Removes every tip at once, shown and fading alike, and empties both lists.
    /// </summary>
    public void destroyTip()
    {
        foreach (RewardTipData tob in m_AddList)
        {
            Destroy(tob.plane);
        }
        m_AddList.Clear();

        foreach (RewardTipData tob in m_SubList)
        {
            Destroy(tob.plane);
        }

        m_SubList.Clear();
    }

    //创建精灵
    void createBgSprite(GameObject parent, UIAtlas atlas, string spriteName)
    {
        // The sprite sits at the panel origin with a centred pivot; the returned object is not
        // used further.
        GameObject tc = NGUIComponentFactory.createSprite<UISprite>( parent,spriteName,atlas,spriteName, new Vector3(0f,0f, 0f),UIWidget.Pivot.Center, true);
    }

    //创建文本
    void createRewardLabel(GameObject parent, string str, Vector3 pos, UIWidget.Pivot  pivot)
    {
        //创建子对象给NGUI组件
        GameObject tc = NGUIComponentFactory.createLabel(parent, "label1",GlobalFont.font, pos, 0, pivot, 18, 4294902015u, UILabel.Effect.None, 4282927176u, true);

        //设置奖励文本
        UILabel texture = tc.GetComponent<UILabel>();
        texture.text = str;
    }

    //添加移动动画
    void addTween(GameObject obj)
    {
        //alphaTween
        TweenAlpha aphaTween = obj.AddComponent<TweenAlpha>();
        // Fades in over 0.2 s. Its finish callback starts the position tween, so the two motions
        // run one after the other; fadeAndDestroy later reuses this same TweenAlpha for the
        // fade-out.
        aphaTween.from = 0f;
        aphaTween.to = 1f;
        aphaTween.duration = 0.2f;
        aphaTween.onFinishedAndDisabled = onAphaFinished;

        //positionTween--依阿法而定
        TweenPosition posTween = obj.AddComponent<TweenPosition>();
        // Disabled so the slide waits for the fade-in. The target is fixed now from the current
        // list size and changes only when onRemove re-targets the tip.
        posTween.enabled = false;
        posTween.from = m_startPos;
        posTween.to = downEndPos();
        posTween.duration = 0.5f;
        posTween.onFinished = onPosFinished;
    }

    //design++ 以归一队的方式移动
    Vector3 downEndPos()
    {
        // The count includes the tip just added, so Count - 1 is its zero-based slot; the else
        // branch is taken only when the list is empty.
        if (m_AddList.Count > 0)
        {
            float y = m_endPos.y - (m_AddList.Count-1 )  * 46;// 46px ---bakPlane 's height
            return new Vector3(0f, y, m_startPos.z);
        }
        else
        {
            return m_endPos;
        }
    }

    //向上排列 -- 依次上移动
    Vector3 upEndPos(int ranking)
    {
        // ranking is the tip's index in m_AddList; for example, with endPos.y = 100, ranking 1
        // gives y = 54.
        float y = m_endPos.y - ranking*46;// 46px ---bakPlane 's height
        return new Vector3(0f, y, m_startPos.z);
    }

    //finished Method

	private
    void onAphaFinished(UITweener tween)
    {
        tween.enabled = false;
        playTweenPos(tween);
    }

	private
    void onPosFinished(UITweener tween)
    {
        // Only a tip that ends within 1 unit of the top slot starts the removal timer. Lower tips
        // wait until onRemove moves them up; when their tween finishes again, this check repeats.
        if (tween.gameObject.transform.localPosition.y >= m_endPos.y - 1f)
        {
            StartCoroutine(separate(tween));
        }
    }

    void playTweenPos(UITweener tween)
    {
        tween.gameObject.GetComponent<TweenPosition>().Play(true );
    }

	//Delays , depending on mode to operation
    IEnumerator separate(UITweener tween)
    {
        // Keeps the tip on screen for m_duration seconds before it is retired.
        yield return new WaitForSeconds(m_duration);
	
		// Tips still fading from an earlier round are destroyed at once, so m_SubList holds only
		// this round's tips.
		if(m_SubList.Count!=0){
			Debug.LogError("Error: RewardTipLis : m_SubList is error! 205 --TL");
			
			//clear
			for(int i=0;i<m_SubList.Count ;i++){
				Destroy( m_SubList[i].plane );
			}
			m_SubList.Clear();
		}
		
        switch ( m_removeMode)
        {
            case TipRemoveMode.Remove_One:
                //remove and fade
                RewardTipData temp = getDataForObj(tween ? tween.gameObject : null, m_AddList);
                if (temp != null)
                {
                    m_SubList.Add(temp);
                    m_AddList.Remove(temp);
                }
                break;
            case TipRemoveMode.Remove_Group:
                int mark = getMarkForObj(tween ? tween.gameObject : null, m_AddList);
                // The index restarts at 0 after each removal so no entry is skipped as the list
                // shrinks; marks [1,2,1] with mark 1 remove index 0, skip the 2, remove the last
                // 1, and leave [2].
                for (int i = 0; i < m_AddList.Count; )
                {
                    if (mark == m_AddList[i].mark)
                    {
                        m_SubList.Add(m_AddList[i]);
                        m_AddList.Remove(m_AddList[i]);
                        //must init i
                        i = 0;
                    }
                    else
                    {
                        i++;
                    }
                }
                break;
            default:
                break;
        }
        
        //fade 
        fadeAndDestroy();
    }

    /// <summary>
    /// Reverses each retiring tip's alpha tween to run from 1 to 0, and routes its finish to
    /// onRemove; Reset restarts the tween from its from value.
    /// </summary>
    void fadeAndDestroy()
    {
        for (int i = 0; i < m_SubList.Count; i++)
        {
            TweenAlpha temp = m_SubList[i].plane.GetComponent<TweenAlpha>();
            // A tip whose alpha tween is still running is turned into a fade-out as well, so every
            // tip here gets the fade-out callback.
            if (temp)
            {
                temp.from = 1f;
                temp.to = 0f;
                temp.Reset();
                temp.onFinishedAndDisabled = onRemove;
                temp.Play(true);
            }
        }
    }


    /// <summary>
    /// Tips are destroyed as their fades end. When the last one has gone, each remaining tip tweens
    /// from where it stands to slot i, closing gaps: if slot 0 was removed, the old slot 1 moves to
    /// upEndPos(0), which is m_endPos.y.
    /// </summary>
    void onRemove(UITweener tween)
    {
        RewardTipData temp = getDataForObj(tween.gameObject, m_SubList);
        Destroy(temp.plane);
        m_SubList.Remove(temp);
        if (m_SubList.Count == 0)
        {
            for (int i = 0; i < m_AddList.Count; i++)
            { 
                TweenPosition posTween = m_AddList[i].plane.GetComponent<TweenPosition>();
                posTween.from = m_AddList[i].plane.transform.localPosition ;
                posTween.to = upEndPos(i);
                posTween.Reset();
                posTween.Play(true);
            }
        }
    }

    //data合集
    RewardTipData getDataForMark(int mark, List<RewardTipData> srcList)
    {
        // Scans in list order and returns the first tip with the mark, or null.
        foreach (RewardTipData tob in srcList)
        {
            if (mark == tob.mark )
            {
                return tob;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the tip that owns obj, or null when none does.
    /// </summary>
    RewardTipData getDataForObj(GameObject obj, List<RewardTipData> srcList)
    {
        foreach (RewardTipData tob in srcList)
        {
            if (obj == tob.plane )
            {
                return tob;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns -1 when obj is not found; Remove_Group then compares -1 against every tip's mark.
    /// </summary>
    int getMarkForObj(GameObject obj, List<RewardTipData> srcList)
    {
        foreach (RewardTipData tob in srcList)
        {
            if (obj == tob.plane)
            {
                return tob.mark;
            }
        }
        return -1;
    }
}
