/*
 * Shows a short "boss beaten" banner for the defeated boss type: it fades in, holds, fades out,
 * and then the music switches from the boss track back to the normal game track. ChangeBg must be
 * called before OnEnter to choose the banner, and BossHintManager calls them in that order. Each
 * entry adds a fresh alpha tween to the chosen banner, and stay destroys it at the end so repeated
 * entries do not pile up tweens.
 */
using System.Collections;
using UnityEngine;

public class BossDie : Ihint
{

	private GameObject m_bossHint;
	private GameObject m_BossDie;
	private GameObject m_bgLion;
	private GameObject m_bgPig;
    private GameObject m_bghorse;
	private TweenAlpha m_tweenAlpha;
	/// <summary>
	/// Banner chosen by ChangeBg; it stays set between entries, so a later OnEnter without ChangeBg
	/// reuses it.
	/// </summary>
	private GameObject m_curBg;
    public override void OnInit(MonoBehaviour mgr)
    {
		m_bossHint = GameObject.Find("bossHintPanel");
        m_BossDie = NGUIComponentFactory.createPanel(m_bossHint, "bossDie", Vector3.zero, false);

        m_bgLion = NGUIComponentFactory.createSprite<UISprite>(m_BossDie, "lion", GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas, "beat lionboss", new Vector3(0.0f, -100.0f, 0.0f), UIWidget.Pivot.Center, true);
        m_bgPig = NGUIComponentFactory.createSprite<UISprite>(m_BossDie, "pig", GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas, "beat pigboss", new Vector3(0.0f, -100.0f, 0.0f), UIWidget.Pivot.Center, true);
        m_bghorse = NGUIComponentFactory.createSprite<UISprite>(m_BossDie, "horse", GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas, "beatGoldHorse", new Vector3(0.0f, -100.0f, 0.0f), UIWidget.Pivot.Center, true);
    }
    public override void OnEnter(float time)
    {
        // Nothing is shown unless ChangeBg has been called with a known boss type.
        if (m_curBg == null)
        {
            return;
        }
    	m_BossDie.SetActive(true);
    	m_tweenAlpha = m_curBg.AddComponent<TweenAlpha>();
    	m_tweenAlpha.from = 0f;
    	m_tweenAlpha.to = 1f;
    	m_tweenAlpha.Reset();
        m_tweenAlpha.Play(true);
        // Started by name; the banner holds for 2 s, then fades over the next second.
        base.StartCoroutine("stay");
    }

	public void ChangeBg(MonsterType type)
	{
        switch (type)
        {
            case MonsterType.BOSS_BIG_LION :
                m_curBg = m_bgLion;
                m_bgLion.SetActive(true);
                m_bgPig.SetActive(false);
                m_bghorse.SetActive(false);
                break;
            case MonsterType.BOSS_FLY_PIG :
                m_curBg = m_bgPig;
                m_bgLion.SetActive(false);
                m_bgPig.SetActive(true);
                m_bghorse.SetActive(false);
                break;
            case MonsterType.BOSS_GOLD_HORSE :
                m_curBg = m_bghorse;
                m_bgLion.SetActive(false);
                m_bgPig.SetActive(false);
                m_bghorse.SetActive(true);
                break;
            default:
                // Unknown types leave m_curBg and the visible banner unchanged.
                break;
        }
	}

	private IEnumerator stay()
	{
		yield return new WaitForSeconds(2f);
		m_tweenAlpha.from = 1f;
		m_tweenAlpha.to = 0f;
		m_tweenAlpha.Reset();
		m_tweenAlpha.Play(true);
		yield return new WaitForSeconds(1f);
		// Opacity is reset before the tween is destroyed, so the banner is fully visible the next
		// time it is shown.
		m_tweenAlpha.alpha = 1f;
		Destroy(m_tweenAlpha);
		m_BossDie.SetActive(false);

        AudioManager.instance.StopAudio("BossBg.ogg", 0f);
        // Starts the looping game track only when it is not already playing.
        if (!AudioManager.instance.IsPlaying("gamebgm.ogg"))
        {
            AudioManager.instance.PlayAudio("gamebgm.ogg", 0f, true);
        }
	}
}
