/*
 * Puts a full-screen sprite on the object named camEffPanel and fades it in. Once the 0-to-1 alpha
 * tween finishes, it invokes the static onFadeInFinished callback and clears it. It then holds for
 * the time given to Begin, runs the tween back to 0, and after one more second destroys the sprite
 * and this component. A second Begin while the sprite still exists is ignored.
 */
using UnityEngine;
using System.Collections;

public class ScreenFadeing : MonoBehaviour
{
    private GameObject m_bg=null;
    private float m_time =0.0f;
    private TweenAlpha m_tweenAlpha;

    public delegate void OnFadeInFinished();

    /// <summary>
    /// Static, so every instance shares it. It is cleared after each fade-in, so a caller must
    /// assign it again before the next Begin.
    /// </summary>
    public static  OnFadeInFinished onFadeInFinished;

    public void Begin(float time)
    {
        if (m_bg != null)
            return;

        m_time = time;
        GameObject parentObj = GameObject.Find("camEffPanel");
        UIAtlas atlas = GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas;
        m_bg = NGUIComponentFactory.createSprite<UISprite>(parentObj, "fadeInOut",
              atlas, "playerDetailsBg", new Vector3(1280, 768, 1), new Vector3(0, 0, 2), UIWidget.Pivot.Center, false);
        m_tweenAlpha = m_bg.AddComponent<TweenAlpha>();
        m_bg.GetComponent<UISprite>().alpha = 0;
        m_tweenAlpha.from = 0.0f;
        m_tweenAlpha.to   = 1.0f;
        m_tweenAlpha.onFinishedAndDisabled = onFinishedAlpha;
    }
    
    private void onFinishedAlpha(UITweener tween)
    {
        if (onFadeInFinished != null)
            onFadeInFinished();

        onFadeInFinished = null;
        
        StartCoroutine(waitToFadeOut());
    }
    
    private IEnumerator waitToFadeOut()
    {
        yield return new WaitForSeconds(m_time);

        m_tweenAlpha.onFinishedAndDisabled = null;
        m_tweenAlpha.from = 1.0f;
        m_tweenAlpha.to = 0.0f;
        m_tweenAlpha.Reset();
        m_tweenAlpha.Play(true);

        yield return new WaitForSeconds(1.0f);
        DestroyImmediate(m_bg);
        m_bg = null;
        Object.Destroy(this);
    }
}
