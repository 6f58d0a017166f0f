using UnityEngine;

// A boss. When it comes it plays the boss music and its intro banner (firing stops until the banner has gone);
// hits (hitByCoin) take its config's blood, and at 0 it dies with the "beat the boss" banner.
public class BossBaseBehaviour_mono : MonoBehaviour
{
	public MonsterType monsterType = MonsterType.BOSS_BIG_LION;

	private MonsterConfigItem m_cfg;
	private int m_blood;
	private bool m_dead;

	private void Start()
	{
		m_cfg = MonsterManager.instance.getMonsterConfig((int)monsterType);
		m_blood = m_cfg != null ? m_cfg.blood : 1;

		AudioManager.instance.StopAudio("gamebgm.ogg", 0f);
		AudioManager.instance.PlayAudio("BossBg.ogg", 0f, true, 0f, true);
		// BossIntro lifts the stop-fire when its banner leaves.
		if (MiscGUITips.instance != null)
		{
			MiscGUITips.instance.ShowStopFire(-1f);
		}
		if (GameKernalObjects.s_bossHintMgr != null)
		{
			GameKernalObjects.s_bossHintMgr.BossHint(BossHintManager.BossHint_E.BOSS_INTRO, monsterType);
		}
	}

	private void Update()
	{
		if (m_cfg == null || m_dead)
		{
			return;
		}
		Animation ani = animation;
		if (ani == null || !ani.isPlaying)
		{
			MonsterConfigItem.play(gameObject, m_cfg.m_idleList);
		}
	}

	public void hitByCoin(int damage)
	{
		if (m_dead || damage <= 0)
		{
			return;
		}
		if (m_cfg == null)
		{
			m_cfg = MonsterManager.instance.getMonsterConfig((int)monsterType);
			m_blood = m_cfg != null ? m_cfg.blood : 1;
		}
		m_blood -= damage;
		if (m_blood > 0)
		{
			if (m_cfg != null)
			{
				MonsterConfigItem.play(gameObject, m_cfg.m_hitedList);
			}
			return;
		}
		m_dead = true;
		MonsterConfigItem.AniCfg clip = m_cfg != null ? MonsterConfigItem.play(gameObject, m_cfg.m_deadList) : null;
		// BossDie switches the music back to the game's.
		if (GameKernalObjects.s_bossHintMgr != null)
		{
			GameKernalObjects.s_bossHintMgr.BossHint(BossHintManager.BossHint_E.BOSS_DIE, monsterType);
		}
		Destroy(gameObject, clip != null ? clip.m_delayTime : 0f);
	}
}
