/*
 * Shows a game-coin reward popup that is built once and replayed. OnInit creates a hidden panel
 * under centerPanel with a background, two sprite animations, and a 0.5 s scale tween and a 1 s
 * fade that start disabled. OnEnter adds digit sprites and, 0.2 s later, shows and scales up the
 * panel. When the scale ends, a coin sprite flies to (-403, 285) on the gameCoin object while a
 * 1.2 s wait leads into the fade. When the fade ends, the panel is hidden, the digits are
 * destroyed and CurHintFinished is called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GetGameCoinHint : Ihint {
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
    /// Found by name in OnInit and used as the parent of each flying coin.
    /// </summary>
    private GameObject m_gameCoinPlane = null;

    public GetGameCoinHint() : base() { }

    // Use this for initialization
    public override void OnInit(MonoBehaviour mgr) {

        m_centerPanel = GameObject.Find("centerPanel");
        m_getGameCoinHint = NGUIComponentFactory.createPanel(m_centerPanel, "gameCoin", new Vector3(0, 50, 0), false);
        m_getGameCoinHint.SetActive(false);

        m_mgr = (SmallGameHintMgr)mgr;

        m_bg = NGUIComponentFactory.createSprite<UISprite>(m_getGameCoinHint, "gameCoin",
                                                          GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas, "gameCoin",
                                                          Vector3.zero, UIWidget.Pivot.Center, true);
        m_bg.GetComponent<UISprite>().depth = -1;

        // GameObject.Find returns only active objects, so the inactive popup panel and background
        // just created under the same name are skipped. This depends on SetActive(false) having
        // run first.
        m_gameCoinPlane = GameObject.Find("gameCoin");
        if (null == m_gameCoinPlane) {
            Debug.LogError("Error : can't find Gameobject gameCoin : Error 214 ! --TL ");
        }

        m_tweenScale = m_getGameCoinHint.AddComponent<TweenScale>();
        m_tweenScale.from = Vector3.zero;
        m_tweenScale.to = Vector3.one;
        m_tweenScale.duration = 0.5f;
       
        m_tweenScale.onFinishedAndDisabled = this.OnFinishedTweenAngle;
        // Starts disabled so it waits for WaitToStart. When it finishes, OnFinishedTweenAngle is
        // called.
        m_tweenScale.enabled = false;

        NGUIComponentFactory.createSpriteAni(m_getGameCoinHint, "xAni01",
                                                  new Vector3(371, 403, 1), new Vector3(0, 0, 1),
                                                  SpriteAtlasManager.instance.getAtlas(272), 10, true,
                                                  UIWidget.Pivot.Center, true, UISpriteAnimation.AniMode.Sequence);

        NGUIComponentFactory.createSpriteAni(m_getGameCoinHint, "starAni01",
                                                  new Vector3(371, 403, 1), new Vector3(0, 0, -1),
                                                  SpriteAtlasManager.instance.getAtlas(271), 7, true,
                                                  UIWidget.Pivot.Center, true, UISpriteAnimation.AniMode.Sequence);

        m_tweenAlpha = m_getGameCoinHint.AddComponent<TweenAlpha>();
        m_tweenAlpha.from = 1;
        m_tweenAlpha.to = 0;
        m_tweenAlpha.duration = 1.0f;
        // Starts disabled until Wait plays it.
        m_tweenAlpha.enabled = false;

        m_numlist = new List<GameObject>();
    }

    public override void OnEnter(float time) {
        // The cast truncates toward zero, and each call adds its own digit sprites to m_numlist.
        int num = (int)time;
        int numDigits = MathUtils.GetNumDigits(num);
        float pW = 30.0f;
        float pH = 32.0f;
        // Two digits give fx = 30 - 15 = 15, so for 47 the 7 sits at x = 15 and the 4 at x = -15.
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
    /// Fades in over 0.1 s, shrinks to 0.3 of its scale over 0.7 s, and moves from (0, 50) to
    /// (-403, 285) over 0.8 s, so it reaches its smallest size just before arriving.
    /// </summary>
    private void createFlyGameCoinlSprite() {
        GameObject sprite = NGUIComponentFactory.createSprite<UISprite>(m_gameCoinPlane, "flyGetGameCoin1",
                                                                       GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas, "flyGetGameCoin1",new Vector3(167,191,1),
                                                                       new Vector3(0, 50, 2), UIWidget.Pivot.Center, true);

        TweenAlpha tweenAlpha = sprite.AddComponent<TweenAlpha>();
        tweenAlpha.from = 0.0f;
        tweenAlpha.to = 1f;
        tweenAlpha.duration = 0.1f;
        tweenAlpha.Play(true);

        TweenScale tweenScle = sprite.AddComponent<TweenScale>();
        tweenScle.from = sprite.transform.localScale;
        tweenScle.to = sprite.transform.localScale*0.3f;
        tweenScle.duration = 0.7f;
        tweenScle.Play(true);

        TweenPosition tp = sprite.AddComponent<TweenPosition>();
        tp.from = new Vector3(0, 50, 2);
        tp.to = new Vector3(-403, 285, 2);
        tp.duration = 0.8f;
        tp.Play(true);

        tp.onFinishedAndDisabled = this.onFlyCoinPosFinished;
    }

    /// <summary>
    /// Reuses the fly sprite's fade-in TweenAlpha for a fade to 0.1; that fade's end destroys the
    /// sprite.
    /// </summary>
    private void onFlyCoinPosFinished(UITweener tween) {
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

    /// <summary>
    /// The flight starts at the same moment as the 1.2 s wait, so the coin is still moving when the
    /// popup begins to fade.
    /// </summary>
    private void OnFinishedTweenAngle(UITweener tween) {
        StartCoroutine("Wait");

        createFlyGameCoinlSprite();
    }

    IEnumerator Wait() {

        yield return new WaitForSeconds(1.2f);

        m_tweenAlpha.Reset();
        m_tweenAlpha.Play(true);
        m_tweenAlpha.onFinishedAndDisabled = this.OnFinishedTweenAlpha;
    }

    /// <summary>
    /// Alpha goes back to 1 before hiding so the reused panel shows opaque on the next OnEnter.
    /// Digits are destroyed and the list is cleared.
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
