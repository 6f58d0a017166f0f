/*
 * Shows a drop hint for another small game in the centre panel and hands control back to
 * SmallGameHintMgr when finished. OnInit builds a hidden panel with a sprite sub-panel, tweens and
 * two sprite animations. SetSprite then adds the background and foreground sprites for the current
 * hint. OnEnter shows the panel after 0.2 s and scales it up over 1 s. One second after the
 * scale-up, the panel fades out, and the fade-end handler hides it, destroys the two sprites and
 * calls CurHintFinished.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

public class OtherSmallGameDropHint : Ihint
{

    private GameObject m_centerPanel;
    private GameObject m_otherSgHint;


    private GameObject m_bg;
    private GameObject m_fore;

    private TweenEulerAngles m_tweenAngle;
    private TweenAlpha m_tweenAlpha;
    private TweenScale m_tweenScale;


    private SmallGameHintMgr m_mgr;

    private GameObject m_insideLab;


    private GameObject m_bgPanel;
    private string m_bgName;
	private DynamicPlayAni_mono m_xAni;
	private DynamicPlayAni_mono m_starAni;

    /// <summary>
    /// Needs m_bgPanel from OnInit. An empty name skips that sprite, and bgName is kept for the
    /// label check in WaitToShowInsideTxt.
    /// </summary>
    public override void SetSprite(string bgName, string foreName, UIAtlas atlas)
    {
        if (bgName != string.Empty)
        {
            m_bg = NGUIComponentFactory.createSprite<UISprite>(m_bgPanel, bgName, atlas, bgName, Vector3.zero, UIWidget.Pivot.Center);
        }
        if (foreName != string.Empty)
        {
            m_fore = NGUIComponentFactory.createSprite<UISprite>(m_bgPanel, foreName, atlas, foreName, Vector3.zero, UIWidget.Pivot.Center);
        }
        m_bgName = bgName;
    }

    public override void OnInit(MonoBehaviour mgr)
    {
        m_centerPanel = GameObject.Find("centerPanel");
		m_otherSgHint = NGUIComponentFactory.createPanel(m_centerPanel,"otherSgHint",new Vector3(0,50,0),false);
        m_bgPanel = NGUIComponentFactory.createPanel(m_otherSgHint, "bgPanel", new Vector3(0, 0, 0), false);
		m_otherSgHint.SetActive(false);
        m_mgr = mgr as SmallGameHintMgr;

        m_tweenScale = m_otherSgHint.AddComponent<TweenScale>();
        m_tweenScale.from = Vector3.zero;
        m_tweenScale.to = Vector3.one;
        m_tweenScale.duration = 1f;
        m_tweenScale.onFinishedAndDisabled = OnFinishedTweenAngle;
        m_tweenScale.enabled = false;

        //光圈
		NGUIComponentFactory.createSpriteAni(m_otherSgHint,"xAni01",new Vector3(371,403,1),new Vector3(0,0,1),
		                                     SpriteAtlasManager.instance.getAtlas(272),10,true,UIWidget.Pivot.Center);

        //底部落下的闪粉
		NGUIComponentFactory.createSpriteAni(m_otherSgHint,"starAni01",new Vector3(371,403,1),new Vector3(0,0,-1),
		                                     SpriteAtlasManager.instance.getAtlas(271),7,true,UIWidget.Pivot.Center);


        m_tweenAlpha = m_otherSgHint.AddComponent<TweenAlpha>();
        m_tweenAlpha.from = 1;
        m_tweenAlpha.to = 0f;
        m_tweenAlpha.enabled = false;
    }

    /// <summary>
    /// The time argument is not used here. The extra label coroutine runs only when the current
    /// cell score is TwoRMB.
    /// </summary>
    public override void OnEnter(float time)
    {
        StartCoroutine("WaitToStart");
        if (GameStatics.instance.cellScore == (int)CellScore_E.TwoRMB)
        {
            StartCoroutine("WaitToShowInsideTxt");
        }
    }

    IEnumerator WaitToStart()
    {
        yield return new WaitForSeconds(0.2f);
        m_otherSgHint.SetActive(true);

        m_tweenScale.Reset();
        m_tweenScale.Play(true);
    }

    IEnumerator WaitToShowInsideTxt()
    {
        // The earlier label is removed before the wait and only in this coroutine, so it stays on
        // screen until the next run of it.
        if (this.m_insideLab != null)
        {
            GameObject.Destroy(m_insideLab);
        }
        yield return new WaitForSeconds(1f);
        // The label is added 1 s in, and only when SetSprite was given the get_inside background.
        if (m_bgName == "get_inside")
        {
			m_insideLab = NGUIComponentFactory.createLabel(m_otherSgHint,"insideLab",GlobalFont.font,new Vector3(0,-100,0),0,UIWidget.Pivot.Center);
			m_insideLab.GetComponent<UILabel>().text = "2000倍以上房间，进内圈几率翻倍！";
        }
    }

    private void OnFinishedTweenAngle(UITweener tween)
    {
        StartCoroutine("Wait");
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(1f);
        m_tweenAlpha.Reset();
        m_tweenAlpha.Play(true);
        m_tweenAlpha.onFinishedAndDisabled = OnFinishedTweenAlpha;
    }

    private void OnFinishedTweenAlpha(UITweener tween)
    {
        // Alpha goes back to 1 because the panel was faded to 0 and would otherwise reappear
        // invisible. The sprites are destroyed so the next SetSprite starts with none left over.
        m_tweenAlpha.alpha = 1;
        m_otherSgHint.SetActive(false);
        GameObject.Destroy(m_bg);
        GameObject.Destroy(m_fore);
        m_mgr.CurHintFinished();
    }

    
}
