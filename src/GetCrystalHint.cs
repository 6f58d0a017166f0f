/*
 * Shows a crystal reward popup that is built once and replayed. OnInit makes a hidden panel under
 * centerPanel with a background, two sprite animations, and scale and alpha tweens that start
 * disabled. Each OnEnter adds digit sprites for the amount and, after 0.2 s, shows the panel and
 * scales it up. When the scale ends, a crystal sprite flies onto the localPlayerInfo panel, and a
 * 1.2 s wait leads into the panel fade. When the fade ends, the panel is hidden, the digits are
 * destroyed and CurHintFinished is called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GetCrystalHint : Ihint {
    private GameObject m_centerPanel = null;
    private GameObject m_getGameCoinHint = null;
    private GameObject m_bg = null;
    private GameObject m_fore = null;
    private TweenEulerAngles m_tweenAngle = null;
    private TweenAlpha m_tweenAlpha = null;
    private TweenScale m_tweenScale = null;
    private SmallGameHintMgr m_mgr = null;
    private List<GameObject> m_numlist = null;
    private DynamicPlayAni_mono m_xAni = null;
    private DynamicPlayAni_mono m_starAni = null;
    /// <summary>
    /// Static, so every instance shares the lookup made in OnInit, and each later OnInit overwrites
    /// it.
    /// </summary>
    public static GameObject m_localPlayerInfoPlane = null;

    public GetCrystalHint() : base() { }

    // Use this for initialization
    public override void OnInit(MonoBehaviour mgr) {

        m_centerPanel = GameObject.Find("centerPanel");
        m_getGameCoinHint = NGUIComponentFactory.createPanel(m_centerPanel, "crystal", new Vector3(0, 50, 0), false);
        m_getGameCoinHint.SetActive(false);

        m_mgr = (SmallGameHintMgr)mgr;

        m_bg = NGUIComponentFactory.createSprite<UISprite>(m_getGameCoinHint, "getCrystal",
                                                          GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas, "getCrystal",
                                                          Vector3.zero, UIWidget.Pivot.Center, true);
        // Depth -1 draws the background below widgets with a higher depth on the same panel.
        m_bg.GetComponent<UISprite>().depth = -1;

        m_localPlayerInfoPlane = GameObject.Find("localPlayerInfo");
        if (null == m_localPlayerInfoPlane) {
            Debug.LogError("Error : can't find Gameobject localPlayerInfo : Error 214 ! --TL ");
        }

        // Starts disabled so it does not run on its own; WaitToStart resets and plays it. When it
        // finishes, OnFinishedTweenAngle is called.
        m_tweenScale = m_getGameCoinHint.AddComponent<TweenScale>();
        m_tweenScale.from = Vector3.zero;
        m_tweenScale.to = Vector3.one;
        m_tweenScale.duration = 0.8f;
       
        m_tweenScale.onFinishedAndDisabled = this.OnFinishedTweenAngle;
        m_tweenScale.enabled = false;

        NGUIComponentFactory.createSpriteAni(m_getGameCoinHint, "xAni01",
                                                  new Vector3(371, 403, 1), new Vector3(0, 0, 1),
                                                  SpriteAtlasManager.instance.getAtlas(272), 10, true,
                                                  UIWidget.Pivot.Center, true, UISpriteAnimation.AniMode.Sequence);

        NGUIComponentFactory.createSpriteAni(m_getGameCoinHint, "starAni01",
                                                  new Vector3(371, 403, 1), new Vector3(0, 0, -1),
                                                  SpriteAtlasManager.instance.getAtlas(271), 7, true,
                                                  UIWidget.Pivot.Center, true, UISpriteAnimation.AniMode.Sequence);

        // Stays disabled until Wait plays it.
        m_tweenAlpha = m_getGameCoinHint.AddComponent<TweenAlpha>();
        m_tweenAlpha.from = 1;
        m_tweenAlpha.to = 0;
        m_tweenAlpha.duration = 1.0f;
        m_tweenAlpha.enabled = false;

        m_numlist = new List<GameObject>();
    }

    public override void OnEnter(float time) {
        // The cast truncates, so 9.9 shows as 9. New digit sprites are added on each call and kept
        // in m_numlist so the end of the fade can destroy them, while the panel persists.
        int num = (int)time;
        int numDigits = MathUtils.GetNumDigits(num);
        float pW = 30.0f;
        float pH = 32.0f;
        // Centres the row: three digits give fx = 45 - 15 = 30, so the units, tens and hundreds
        // digits sit at x = 30, 0 and -30.
        float fx = pW * numDigits / 2 - pW / 2;
        for (int i = 0; i < numDigits; i++) {
            int digit = num % 10;
            GameObject go = NGUIComponentFactory.createSprite<UISprite>(m_getGameCoinHint, "num" + i.ToString(), GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas, "pd" + digit.ToString(),
                                       new Vector3(fx - i * pW, -10.0f, -0.2f), UIWidget.Pivot.Center, true);
            go.transform.localScale = new Vector3(pW, pH, 1);

            num /= 10;
            m_numlist.Add(go);
        }

        StartCoroutine("WaitToStart");

    }

    IEnumerator WaitToStart() {
        yield return new WaitForSeconds(0.2f);
        m_getGameCoinHint.SetActive(true);
        m_tweenScale.Reset();
        m_tweenScale.Play(true);
    }

    /// <summary>
    /// The flight and the 1.2 s wait start together, so the popup fade overlaps the flying crystal.
    /// </summary>
    private void OnFinishedTweenAngle(UITweener tween) {
        StartCoroutine("Wait");

        createFlyCrystalSprite();
    }

    /// <summary>
    /// The sprite is parented to the info panel rather than the popup, so hiding the popup does not
    /// remove it. It fades in over 0.1 s, shrinks to 0.3 of its scale over 0.5 s, and moves from
    /// half the screen height to (-180, 32) over 0.8 s.
    /// </summary>
    private void createFlyCrystalSprite() {
        GameObject sprite = NGUIComponentFactory.createSprite<UISprite>(m_localPlayerInfoPlane, "getCrystal",
                                                                       GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas, "getCrystal",new Vector3(167,191,1),
                                                                       new Vector3(0, Screen.height / 2f + 50, 2), UIWidget.Pivot.Center, true);

        TweenAlpha tweenAlpha = sprite.AddComponent<TweenAlpha>();
        tweenAlpha.from = 0.0f;
        tweenAlpha.to = 1f;
        tweenAlpha.duration = 0.1f;
        tweenAlpha.Play(true);

        TweenScale tweenScle = sprite.AddComponent<TweenScale>();
        tweenScle.from = sprite.transform.localScale;
        tweenScle.to = sprite.transform.localScale*0.3f;
        tweenScle.duration = 0.5f;
        tweenScle.Play(true);

        TweenPosition tp = sprite.AddComponent<TweenPosition>();
        tp.from = new Vector3(0, Screen.height / 2f, 2);
        tp.to = new Vector3(-180, 32, 2);
        tp.duration = 0.8f;
        tp.Play(true);

        tp.onFinishedAndDisabled = this.onFlyCoinPosFinished;
    }

    private void onFlyCoinPosFinished(UITweener tween) {
        // The sender is the fly sprite's TweenPosition. Its fade-in TweenAlpha is reused for a
        // fade to 0.1, and the object is destroyed when that fade ends.
        GameObject target = ((Component)tween).gameObject;
        TweenAlpha tweenAlpha = target.GetComponent<TweenAlpha>();
        tweenAlpha.from = 1;
        tweenAlpha.to = 0.1f;
        tweenAlpha.Reset();
        tweenAlpha.Play(true);

        tweenAlpha.onFinishedAndDisabled = onFlyCoinAlphaFinished;
    }

    private void onFlyCoinAlphaFinished(UITweener tween) {
        GameObject target = ((Component)tween).gameObject;
        Destroy(target);
    }

    IEnumerator Wait() {

        yield return new WaitForSeconds(1.2f);

        m_tweenAlpha.Reset();
        m_tweenAlpha.Play(true);
        m_tweenAlpha.onFinishedAndDisabled = this.OnFinishedTweenAlpha;
    }

    /// <summary>
    /// Resetting alpha to 1 before hiding lets the next SetActive(true) start opaque. Clearing the
    /// list means each OnEnter begins with no digits.
    /// </summary>
    private void OnFinishedTweenAlpha(UITweener tween) {
        m_tweenAlpha.alpha = 1;
        m_getGameCoinHint.SetActive(false);
        foreach(GameObject go in m_numlist){
            Destroy(go);
        }
        m_numlist.Clear();
        m_mgr.CurHintFinished();
    }
}
