/*
 * Shows the boss arrival or departure banner with a 4-to-0 countdown beside two counter-rotating
 * circles, then hides it and, after a departure, switches the music back to the normal game track.
 * OnInit builds the widgets once; OnEnter fades the panel in and starts the stay coroutine.
 * ChangeBg picks the banner and records m_state, which stay reads only at its end, so calling it
 * right after OnEnter still counts. Tween callbacks chain the steps: the finished fade-in starts
 * the digit tween, and each finished digit tween steps the count down. OnForceStop cuts the timed
 * path short with its own fade-out.
 */
using System.Collections;
using UnityEngine;

public class BossAppearAndDisAppaer : Ihint
{
    private GameObject m_bossHint;
	private GameObject m_bossAppDis;
	private GameObject m_bgBossCome;
	private GameObject m_bgBossLeave;
	private GameObject m_fore;
	private GameObject m_leftRot;
	private GameObject m_rightRot;
	private TweenAlpha m_alphaTweener;
	private TweenScale m_foreScaleTweener;
	private TweenEulerAngles m_leftRotTweener;
	private TweenEulerAngles m_rightRotTweener;
	private int m_index;
    /// <summary>
    /// Set only by ChangeBg; stay reads it to decide whether to swap the boss music back to the
    /// normal track.
    /// </summary>
    private BossHintManager.BossHint_E m_state;

    public override void OnInit(MonoBehaviour mgr)
    {
        // Needs an object named bossHintPanel to exist in the scene.
        m_bossHint = GameObject.Find("bossHintPanel");
        m_bossAppDis = NGUIComponentFactory.createPanel(m_bossHint, "bossAppDis", Vector3.zero, false);
        m_bgBossCome = NGUIComponentFactory.createSprite<UISprite>(m_bossAppDis, "BgBossCome", GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas, "boss come in", new Vector3(00.0f, -50.0f, 0.0f), UIWidget.Pivot.Center, true);
        m_bgBossLeave = NGUIComponentFactory.createSprite<UISprite>(m_bossAppDis, "BgBossLeave", GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas, "boss leave", new Vector3(00.0f, -50.0f, 0.0f), UIWidget.Pivot.Center, true);
        m_fore = NGUIComponentFactory.createSprite<UISprite>(m_bossAppDis, "bossHintFore", GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas, "4", new Vector3(-20, -50.0f, 0.0f), UIWidget.Pivot.Center, true);
        m_leftRot = NGUIComponentFactory.createSprite<UISprite>(m_bossAppDis, "leftRot", GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas, "circle ani", new Vector3(-20.0f, -50.0f, 0.0f), UIWidget.Pivot.Center, true);
        m_rightRot = NGUIComponentFactory.createSprite<UISprite>(m_bossAppDis, "rightRot", GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas, "circle ani", new Vector3(-20.0f, -50.0f, 0.0f), UIWidget.Pivot.Center, true);
        m_alphaTweener = m_bossAppDis.AddComponent<TweenAlpha>();
        m_foreScaleTweener = m_fore.AddComponent<TweenScale>();
        m_leftRotTweener = m_leftRot.AddComponent<TweenEulerAngles>();
        // The tween settings are filled in by OnEnter on every entry, not here.
        m_rightRotTweener = m_rightRot.AddComponent<TweenEulerAngles>();
    }
    public override void OnEnter(float time)
    {
        // Skips the entry when the widgets from OnInit are missing.
        if (m_bgBossLeave == null || m_fore == null || m_leftRot == null || m_rightRot == null)
        {
            return;
        }
        m_alphaTweener.from = 0f;
        m_alphaTweener.to = 1f;
        m_alphaTweener.duration = 0.5f;
        m_alphaTweener.Reset();
        // The finished fade-in starts the countdown through OnFinishedAlpha; stay clears this
        // callback before it fades out.
        m_alphaTweener.onFinishedAndDisabled = OnFinishedAlpha;
        m_alphaTweener.Play(true);

        m_leftRotTweener.from = new Vector3(0.0f, 0.0f, 0.0f);
        m_leftRotTweener.to = new Vector3(0.0f, 0.0f, 360.0f);
        m_leftRotTweener.duration = 1f;
        m_leftRotTweener.onFinishedAndDisabled = OnFinishedRot;
        m_leftRotTweener.Reset();
        m_leftRotTweener.Play(true);

        m_rightRotTweener.from = new Vector3(0.0f, 0.0f, 360.0f);
        m_rightRotTweener.to = new Vector3(0.0f, 0.0f, 0.0f);
        m_rightRotTweener.duration = 1f;
        m_rightRotTweener.onFinishedAndDisabled = OnFinishedRot;
        m_rightRotTweener.Reset();
        m_rightRotTweener.Play(true);

        // Counts 4 to 0. Digit 4 is set here first, and later ticks swap
        // the sprite.
        m_index = 4;
        SetSpriteByIndex();
        m_foreScaleTweener.to = new Vector3(35f, 43f, 1f);
        m_foreScaleTweener.from = m_foreScaleTweener.to * 1.5f;
        m_foreScaleTweener.duration = 1f;
        m_foreScaleTweener.onFinishedAndDisabled = OnFinishScale;
        // The digit stays hidden during the 0.5 s fade-in and appears only when OnFinishedAlpha
        // runs.
        m_fore.SetActive(false);
        m_bossAppDis.SetActive(true);
        // Started by name so that OnForceStop can stop it with StopCoroutine("stay").
        base.StartCoroutine("stay");
    }

    public override void OnForceStop()
    {
        // Does nothing if the panel is already hidden.
        if (m_bossAppDis.activeSelf)
        {
            // Stopping stay also skips its music swap, so a forced stop leaves the music as it is.
            base.StopCoroutine("stay");
            base.StartCoroutine(forceStop());
        }
    }

    private IEnumerator forceStop()
    {
        // Reuses the 0.5 s duration set in OnEnter; the one-second wait covers the fade before the
        // panel is hidden.
        m_alphaTweener.from = 1f;
        m_alphaTweener.to = 0f;
        m_alphaTweener.Reset();
        m_alphaTweener.Play(true);

        yield return new WaitForSeconds(1f);

        // Resets opacity so the panel is not left transparent for the next entry.
        m_alphaTweener.alpha = 1f;
        m_bossAppDis.SetActive(false);
    }

	public void ChangeBg(BossHintManager.BossHint_E state)
	{
        switch (state)
        {
            case BossHintManager.BossHint_E.BOSS_APPEAR :
                m_bgBossCome.SetActive(true);
                m_bgBossLeave.SetActive(false);
                m_state = BossHintManager.BossHint_E.BOSS_APPEAR;
                break;
            case BossHintManager.BossHint_E.BOSS_LEAVE :
                m_bgBossCome.SetActive(false);
                m_bgBossLeave.SetActive(true);
                m_state = BossHintManager.BossHint_E.BOSS_LEAVE;
                break;
            // Any other state leaves the banners and m_state unchanged.
            default:
                break;
        }
	}
	private void OnFinishedAlpha(UITweener tween)
	{
		m_fore.SetActive(true);
        // The tween disables itself when finished, so it is enabled again before replaying.
        m_foreScaleTweener.enabled = true;
		m_foreScaleTweener.Reset();
		m_foreScaleTweener.Play(true);
	}
	private void OnFinishedRot(UITweener tween)
	{
		tween.Reset();
		tween.Play(true);
	}
	private void OnFinishScale(UITweener tween)
	{
		m_index--;
		// After digit 0 finishes, the count just stops and 0 stays on screen until stay hides the
		// panel. Timing: 4 appears at 0.5 s and 0 at 4.5 s, and the last tween ends at 5.5 s,
		// before stay's 6 s wait runs out.
		if (m_index < 0)
		{
			return;
		}
		SetSpriteByIndex();
		m_foreScaleTweener.Reset();
		m_foreScaleTweener.Play(true);
        // Ticks sound for the digits 2, 1 and 0 only.
        if (m_index < 3)
        {
            AudioManager.instance.PlayAudio("daoshu.ogg", 0f, false, 0f);
        }
	}
	private void SetSpriteByIndex()
	{
		// Negative counts are clamped to 0 and leave the current sprite unchanged.
		if (m_index < 0) { m_index = 0; return; }
		UISprite component = m_fore.GetComponent<UISprite>();
		component.sprite = GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas.GetSprite(m_index.ToString());
	}
	private IEnumerator stay()
	{
		yield return new WaitForSeconds(6f);
		m_alphaTweener.from = 1f;
		m_alphaTweener.to = 0f;
		m_alphaTweener.duration = 0.5f;
        // Cleared so that the end of the fade-out does not call OnFinishedAlpha and restart the
        // countdown.
        m_alphaTweener.onFinishedAndDisabled = null;
		m_alphaTweener.Reset();
		m_alphaTweener.Play(true);
		yield return new WaitForSeconds(1f);
		m_alphaTweener.alpha = 1f;
		m_bossAppDis.SetActive(false);
        if (m_state == BossHintManager.BossHint_E.BOSS_LEAVE)
        {
            // Starts the looping game track only when it is not already playing, so a running
            // track is not restarted.
            if (!AudioManager.instance.IsPlaying("gamebgm.ogg"))
            {
                AudioManager.instance.PlayAudio("gamebgm.ogg", 0f, true);
            }
            AudioManager.instance.StopAudio("BossBg.ogg", 0f);
        }
	}
}
