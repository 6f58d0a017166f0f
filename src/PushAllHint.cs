/*
 * Plays the push-all hint on the hint panel and reports to SmallGameHintMgr when done. OnInit
 * builds a hidden panel with a pulsing aperture background and a foreground icon on the left side.
 * It also adds a centre sub-panel with the same icon and two sprite animations. OnEnter starts the
 * chain appear, stay and disAppear, whose waits add up to the given time, and OnForceStop cuts the
 * chain short through wait. m_isFinish stops the background pulse and makes a second stop only log
 * a warning.
 */
using UnityEngine;
using System.Collections;

public class PushAllHint : Ihint
{

    private GameObject m_pushAllPanel;

    public GameObject m_background;
    public GameObject m_foreground;

    private GameObject m_hintPanel;
    
    private TweenAlpha m_bgFading;
    private TweenAlpha m_foreFading;
    
    private TweenScale m_bgScale;

    private SmallGameHintMgr m_mgr;

    private float m_stayTime;

    private bool m_isFinish = false;

    private GameObject m_midSprite;
    private TweenScale m_midTweenScale;
    private TweenEulerAngles m_midTweenAngle;
    private TweenAlpha m_midTweenAlpha;
	private DynamicPlayAni_mono m_xAni;
	private DynamicPlayAni_mono m_starAni;
	
	private GameObject  m_pushAllPanel2;

    public override void SetSprite(string bgName, string foreName, UIAtlas atlas)
    {
        

    }

    public override void OnInit(MonoBehaviour mgr)
    {
        m_mgr = mgr as SmallGameHintMgr;

        m_hintPanel = NGUIPanelObjects.s_hintPanel;
		m_pushAllPanel = NGUIComponentFactory.createPanel(m_hintPanel, "pushAllPanel", new Vector3(0, 100, 11), false);

        // -(Screen.width - 220) / 2 uses integer division and puts the aperture near the left
        // edge. At a width of 1280 it sits at -530.
        m_background = NGUIComponentFactory.createSprite<UISprite>(m_pushAllPanel, "yellow_aperture", GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas, "yellow_aperture", new Vector3(-(Screen.width - 220) / 2, -30, 0),UIWidget.Pivot.Center);
        m_bgFading = m_background.AddComponent<TweenAlpha>();
        m_bgFading.from = 1;
        m_bgFading.to = 0;
        // Each finish restarts both background tweens through onBgAlphaFinished, so the aperture
        // keeps growing and fading until m_isFinish is set.
        m_bgFading.onFinishedAndDisabled = onBgAlphaFinished;

        m_bgScale = m_background.AddComponent<TweenScale>();
        m_bgScale.duration = 1;
        m_bgScale.from = new Vector3(0, 0, 0);
        m_bgScale.to = new Vector3(300, 300, 0);

        m_foreground = NGUIComponentFactory.createSprite<UISprite>(m_pushAllPanel, "pushEnd", GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas, "get_push", new Vector3(119, 118, 1), new Vector3(-(Screen.width - 220) / 2, -30, 0), UIWidget.Pivot.Center, false);

        m_foreFading = m_foreground.AddComponent<TweenAlpha>();
        m_foreFading.from = 0;
        m_foreFading.to = 1;

        m_pushAllPanel2 = NGUIComponentFactory.createPanel(m_pushAllPanel,"pushAllPanel2",Vector3.zero,false);
        m_midTweenAlpha = m_pushAllPanel2.AddComponent<TweenAlpha>();
        m_midTweenAlpha.from = 1f;
        m_midTweenAlpha.to = 0f;

        m_midTweenScale = m_pushAllPanel2.AddComponent<TweenScale>();
        m_midTweenScale.from = Vector3.zero;
        m_midTweenScale.to = Vector3.one;

        m_midTweenAlpha.duration = 1f;
        m_midTweenAlpha.onFinishedAndDisabled = onMidRotFinished;

        m_midSprite = NGUIComponentFactory.createSprite<UISprite>(m_pushAllPanel2,"get_push",GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas,
                                                                    "get_push",Vector3.zero,UIWidget.Pivot.Center);
		//光圈
		NGUIComponentFactory.createSpriteAni(m_pushAllPanel2,"xAni01",new Vector3(371,403,1),new Vector3(0,0,1),
		                                     SpriteAtlasManager.instance.getAtlas(272), 10, true, UIWidget.Pivot.Center);

		//底部落下的闪粉
		NGUIComponentFactory.createSpriteAni(m_pushAllPanel2,"starAni01",new Vector3(371,403,1),new Vector3(0,0,-1),
		                                     SpriteAtlasManager.instance.getAtlas(271),7,true,UIWidget.Pivot.Center);

        m_pushAllPanel.SetActive(false);
        // Marked finished while hidden, so an OnForceStop before the first OnEnter only logs a
        // warning.
        m_isFinish = true;
    }

    public override void OnForceStop()
    {
        if (!m_isFinish)
        {
            StartCoroutine("wait");
        }
        else
        {
            Debug.LogWarning("had finished.");
        }
    }

    public override void OnEnter(float time = 1f)
    {
        m_stayTime = time;
        m_pushAllPanel.SetActive(true);
        StartCoroutine("appear");

        m_isFinish = false;
    }

    IEnumerator appear()
    {
        m_bgFading.Reset();
        m_bgFading.PlayForward();
        m_foreFading.Reset();
        m_foreFading.PlayForward();
        m_bgScale.Reset();
        m_bgScale.PlayForward();
        m_midTweenScale.Reset();
        m_midTweenScale.PlayForward();
        m_midTweenAlpha.alpha = 1;
        // The centre sub-panel starts each showing fully opaque, with its fade stopped.
        m_midTweenAlpha.enabled = false;
        
        yield return new WaitForSeconds(1f);

        StartCoroutine("stay");
    }

    IEnumerator stay()
    {
        // Together with the 1 s appear and the 1 s foreground fade, the total is about m_stayTime.
        // For a time of 5, this waits 3 s and disAppear starts at about 5 s.
        yield return new WaitForSeconds(m_stayTime-2);
        
        m_foreFading.from = 1;
        m_foreFading.to = 0;
        m_foreFading.Reset();
        m_foreFading.PlayForward();

        yield return new WaitForSeconds(1f);
        
        StartCoroutine("disAppear");
    }

    IEnumerator disAppear()
    {
        m_isFinish = true;
        
        // Restores the fade-in range that stay and wait reversed, so the next appear fades the
        // foreground in again.
        m_foreFading.from = 0;
        m_foreFading.to = 1;
        
        m_pushAllPanel.SetActive(false);

        m_mgr.CurHintFinished();
        yield return 0;
    }
    IEnumerator wait()
    {

        // Stopping by name works because appear and stay were started by name. This cuts the chain
        // at any point, and disAppear still runs after the 1 s foreground fade.
        StopCoroutine("appear");
        StopCoroutine("stay");
        m_bgScale.enabled = false;
        m_bgFading.enabled = false;
        // The background is hidden at once rather than faded.
        m_bgFading.alpha = 0;


        m_foreFading.from = 1;
        m_foreFading.to = 0;
        m_foreFading.Reset();
        m_foreFading.PlayForward();

        yield return new WaitForSeconds(1f);

        StartCoroutine("disAppear");
    }

    private void onMidRotFinished(UITweener tween)
    {
        // Each time the centre fade finishes, it is replayed 1 s later.
        StartCoroutine("waitToFadeMidHint");
    }

    IEnumerator waitToFadeMidHint()
    {
        yield return new WaitForSeconds(1f);
        m_midTweenAlpha.Reset();
        m_midTweenAlpha.PlayForward();
    }

    private void onBgAlphaFinished(UITweener tween)
    {
        // Once the hint has finished or been force-stopped, the pulse is not restarted and stays
        // where it stopped.
        if (m_isFinish)
        {
            return;
        }
        m_bgScale.enabled = true;
        m_bgScale.Reset();
        m_bgScale.PlayForward();

        m_bgFading.enabled = true;
        m_bgFading.Reset();
        m_bgFading.PlayForward();

    }
    
}
