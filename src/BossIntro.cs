/*
 * Slides the banner for the incoming boss in from the right, holds it, then slides it off to the
 * left and hides the stop-fire tip. ChangeBg picks the banner and must run before OnEnter; m_curBg
 * is cleared after each showing, so every showing needs a fresh ChangeBg. The position tween's
 * finish callback starts the stay coroutine, which handles the hold and the exit.
 */
using System.Collections;
using UnityEngine;

public class BossIntro : Ihint
{
	private GameObject m_bossHint;
	private GameObject m_bossIntro;
	private GameObject m_bgPig;
	private GameObject m_bgLion;
    private GameObject m_bgHorse;
	private GameObject m_curBg;
	/// <summary>
	/// Added anew on each OnEnter and destroyed at the end of stay.
	/// </summary>
	private TweenPosition m_tweenPos;
	private TweenAlpha m_tweenAlpha;
    public override void OnInit(MonoBehaviour mgr)
    {
		m_bossHint = GameObject.Find("bossHintPanel");
        m_bossIntro = NGUIComponentFactory.createPanel(m_bossHint, "bossIntro", Vector3.zero, false);

        m_bgPig = NGUIComponentFactory.createSprite<UISprite>(m_bossIntro, "pigboss", GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas, "pigboss", new Vector3(0.0f, -50.0f, 0.0f), UIWidget.Pivot.Center, true);
        m_bgLion = NGUIComponentFactory.createSprite<UISprite>(m_bossIntro, "lionboss", GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas, "lionboss", new Vector3(0.0f, -50.0f, 0.0f), UIWidget.Pivot.Center, true);
        m_bgHorse = NGUIComponentFactory.createSprite<UISprite>(m_bossIntro, "horseboss", GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas, "horseBoss", new Vector3(0.0f, -50.0f, 0.0f), UIWidget.Pivot.Center, true);
        m_bossIntro.SetActive(false);
    }
	public override void OnEnter(float time)
	{
        // No banner has been chosen since the last showing, so nothing is shown.
        if (m_curBg == null)
        {
            return;
        }
		m_bossIntro.SetActive(true);
		m_tweenPos = m_curBg.AddComponent<TweenPosition>();
		// Starts half a screen to the right, e.g. x = 640 on a 1280-pixel screen; integer division
		// drops the half pixel on odd widths.
		m_tweenPos.from = new Vector3((float)(Screen.width/2), -50.0f, 0.0f);
		m_tweenPos.to = new Vector3(0.0f, -50.0f, 0.0f);
		m_tweenPos.duration = 0.5f;
		m_tweenPos.onFinishedAndDisabled = OnFinishedTweenPos;
		m_tweenPos.Reset();
		m_tweenPos.Play(true);
	}
	public void ChangeBg(MonsterType type)
	{
        switch (type)
        {
            case MonsterType.BOSS_BIG_LION :
            m_curBg = m_bgLion;
            m_bgLion.SetActive(true);
            m_bgPig.SetActive(false);
            m_bgHorse.SetActive(false);
            break;
            case MonsterType.BOSS_FLY_PIG :
            m_curBg = m_bgPig;
            m_bgPig.SetActive(true);
            m_bgLion.SetActive(false);
            m_bgHorse.SetActive(false);
            break;
            case MonsterType.BOSS_GOLD_HORSE :
            m_curBg = m_bgHorse;
            m_bgPig.SetActive(false);
            m_bgLion.SetActive(false);
            m_bgHorse.SetActive(true);
            break;
            default :
            break;
        }
	}
	private void OnFinishedTweenPos(UITweener tween)
	{
        base.StartCoroutine("stay");
	}
	private IEnumerator stay()
	{
		yield return new WaitForSeconds(3f);
		m_tweenPos.from = new Vector3(0.0f, -50f, 0.0f);
		// Ends 200 pixels past the left half-width, e.g. x = -840 at width 1280, fully off screen.
		m_tweenPos.to = new Vector3(-Screen.width / 2 - 200f, -50.0f, 0.0f);
		m_tweenPos.Reset();
		// Cleared so that the exit slide does not start stay again.
		m_tweenPos.onFinishedAndDisabled = null;
		m_tweenPos.Play(true);
		m_tweenPos.duration = 0.1f;
		MiscGUITips.instance.HideStopFire();
		yield return new WaitForSeconds(1f);
		// The one-second wait lets the exit slide finish before the tween is removed and the panel
		// hidden.
		Destroy(m_tweenPos);
		m_bossIntro.SetActive(false);
        // Forces the next showing to go through ChangeBg.
        m_curBg = null;
	}
}
