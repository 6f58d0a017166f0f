/*
 * Plays screen effects on request: a cracked-screen overlay that lingers and then fades, a camera
 * shake animation, or a screen fade-in. Awake registers the instance with GameKernalObjects and
 * finds the overlay panel by name, so that panel must exist in the scene before Begin is called.
 * Each effect runs on its own, and several crack overlays can be alive at once.
 */
using System.Collections;
using UnityEngine;

public class CamEffectMgr : MonoBehaviour
{
    private const string Cam_Eff_Panel = "camEffPanel";
    private GameObject m_panel;
    private GameObject m_background;
    private TweenAlpha m_fading;
    private void Awake()
    {
        GameKernalObjects.s_camEffectMgr = this;
        m_panel = GameObject.Find(Cam_Eff_Panel);
    }
    private void Start()
    {
    }
    /// <summary>
    /// time is used only by FADE_IN; each FADE_IN adds a new ScreenFadeing component to this
    /// GameObject.
    /// </summary>
    public void Begin(CamEffect_E eff, float time = 0.0f)
    {
        switch (eff)
        {
            case CamEffect_E.NONE :
                return;
            case CamEffect_E.HIT_SCREEN :
                hitScreen();
                break;
            case CamEffect_E.SHAKE :
                shake();
                break;
            case CamEffect_E.FADE_IN :
                var screenFading = gameObject.AddComponent<ScreenFadeing>();
                screenFading.Begin(time);
                break;
        }
    }

    private void Update()
    {
    }

    private void hitScreen()
    {
        var atlas = SpriteAtlasManager.instance.getAtlas(100);
        // Each hit creates a new overlay and overwrites m_background; each coroutine keeps its own
        // overlay, so its fade and Destroy act only on that sprite.
        m_background = NGUIComponentFactory.createSprite<UISprite>(m_panel, "Sprite (break_camera)", atlas, "break_camera", new Vector3(512.0f, 512.0f, 0.0f), new Vector3(0.0f, 80.0f), UIWidget.Pivot.Center, true);
        Com.Assert(m_background != null, "background == null");
        base.StartCoroutine(waitToPlay());

    }

    private IEnumerator waitToPlay()
    {
        var background = m_background;
        yield return new WaitForSeconds(4f);
        // The overlay stays fully visible for 4 s and then fades; onFadingFinish hides it, and the
        // 1 s wait lets the fade finish before the overlay is destroyed.
        m_fading = background.AddComponent<TweenAlpha>();
        m_fading.from = 1.0f;
        m_fading.to = 0.0f;
        m_fading.onFinishedAndDisabled = onFadingFinish;
        Com.Assert(m_fading != null, "fade == null");
        m_fading.Reset();
        m_fading.Play(true);
        yield return new WaitForSeconds(1f);
        Destroy(background);
    }

    private void shake()
    {
        // Plays the named clip on the main camera's Animation component.
        Camera.mainCamera.animation.Play("pig_camera");
    }

    private void onFadingFinish(UITweener tween)
    {
        // Hides the object the tween belongs to, which is the overlay that just faded.
        tween.gameObject.SetActive(false);
    }
}
