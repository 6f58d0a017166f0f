/*
 * Runs the first-play guide over the bottom panel. It has a guide area that fades in on Start, an
 * optional looping click-me tip and a looping arrow. ShowBuyCoinAnim and ShowAttackAnim switch
 * between the tip and the arrow, and the arrow also starts an 8 s timer. Stop or that timer fades
 * the guide out through DestroyAfterFadeOut, which destroys the guide objects and this game object
 * and clears Com.FIRST_GAME.
 */
using UnityEngine;
using System.Collections;

public class PlayGuideHint : MonoBehaviour
{

    private UIAtlas m_founAtlas;

    private GameObject m_guidePanel;
    private GameObject m_guide;
    private TweenAlpha m_tweenAlpha;

    private GameObject m_buyBulletTips;
    private TweenPosition m_tweenPos;

    private GameObject m_playArrow;
    private TweenPosition m_arrowPos;

    private bool m_isFinish = false;

    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {
        m_founAtlas = GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas;
        createBg();
    }

    private void createBg()
    {
		m_guidePanel = NGUIComponentFactory.createPanel(NGUIPanelObjects.s_bottomPanel, "guidePanel", new Vector3(-1.404f, 353.1064f, 0), false);
		m_guide = NGUIComponentFactory.createSprite<UISprite>(m_guidePanel, "bg", m_founAtlas, "guide regional", Vector3.zero, UIWidget.Pivot.Center);
		m_tweenAlpha = m_guidePanel.AddComponent<TweenAlpha>();
		m_tweenAlpha.alpha = 0;
		m_tweenAlpha.from = 0;
		m_tweenAlpha.to = 1;
		m_tweenAlpha.Reset();
		m_tweenAlpha.Play(true);
    }

    public void ShowAttackAnim()
    {
        if (m_buyBulletTips != null)
        {
            GameObject.Destroy(m_buyBulletTips);
        }
        // The arrow is created only once; later calls just remove the tip.
        if (m_playArrow != null)
        {
            return;
        }
		m_playArrow = NGUIComponentFactory.createSprite<UISprite>(m_guidePanel, "guideArrow", m_founAtlas, "guide arrow", Vector3.zero, UIWidget.Pivot.Center);
        m_arrowPos = m_playArrow.AddComponent<TweenPosition>();
        m_arrowPos.from = new Vector3(0, 0, 0);
        m_arrowPos.to = new Vector3(0, Screen.height / 10f, 0);
        m_arrowPos.duration = 2f;
        // onFinishedArrowPos restarts this tween on every finish. The arrow therefore loops upward
        // by a tenth of the screen height every 2 s until it is destroyed.
        m_arrowPos.onFinishedAndDisabled = onFinishedArrowPos;

        StartCoroutine("waitToDestroy");
    }

    public void ShowBuyCoinAnim()
    {
        // The tip is not created while either the tip or the arrow already exists.
        if (m_buyBulletTips != null)
        {
            return;
        }
        if (m_playArrow != null)
        {
            return;
        }
        m_buyBulletTips = NGUIComponentFactory.createSprite<UISprite>(NGUIPanelObjects.s_bottomPanel, "clickMe", m_founAtlas, "please click me", new Vector3(0, 0, -1), UIWidget.Pivot.Center);
        m_tweenPos = m_buyBulletTips.AddComponent<TweenPosition>();
        m_tweenPos.from = new Vector3(-30, Screen.height / 4f, -1);
        m_tweenPos.to = new Vector3(-30, Screen.height / 8f, -1);
        m_tweenPos.duration = 3f;
        m_tweenPos.onFinishedAndDisabled = onFinishedTweenPos;

    }


    public void Stop()
    {
        // While the tip is on screen, Stop does nothing. Otherwise it cancels the 8 s timer and
        // starts the fade-out.
        if (m_buyBulletTips != null)
        {
            return;
        }
        StopCoroutine("waitToDestroy");
        StartCoroutine("DestroyAfterFadeOut");
    }
    void onFinishedArrowPos(UITweener tween)
    {
        tween.Reset();
        tween.PlayForward();
    }

    IEnumerator waitToDestroy()
    {
        yield return new WaitForSeconds(8);
        StartCoroutine("DestroyAfterFadeOut");
    }

    IEnumerator DestroyAfterFadeOut()
    {
        // m_isFinish makes the fade-out and teardown run at most once, even when Stop and the
        // timer both start it.
        if (!m_isFinish)
        {
            m_isFinish = true;
            m_tweenAlpha.from = 1;
            m_tweenAlpha.to = 0;
            m_tweenAlpha.Reset();
            m_tweenAlpha.Play(true);
            
            yield return new WaitForSeconds(1f);

            GameObject.Destroy(m_playArrow);
            GameObject.Destroy(m_guide);
            // Unity destroys objects at the end of the frame, so the lines after this still run.
            GameObject.Destroy(gameObject);
            if (m_buyBulletTips != null)
            {
                GameObject.Destroy(m_buyBulletTips);
            }
            if (Com.FIRST_GAME)
            {
                Com.FIRST_GAME = false;
            }
        }
    }

    private void onFinishedTweenPos(UITweener tween)
    {
        tween.Reset();
		tween.Play(true);
    }
}
