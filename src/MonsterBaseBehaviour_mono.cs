using UnityEngine;

// A monster on the roulette. Coins, the cannon ball and the laser hit it (hitByCoin); it takes the damage from
// the blood its config gives and dies at 0, telling ZombieRoulette.onMonsterDied its type.
public class MonsterBaseBehaviour_mono : MonoBehaviour
{
	public MonsterType monsterType = MonsterType.NORMAL_MONSTER;
	// Its place on the roulette; negative when it has none.
	public int m_slot = -1;

	private MonsterConfigItem m_cfg;
	private int m_blood;
	private MonsterState m_state = MonsterState.Standby;

	public int Slot
	{
		get { return m_slot; }
		set { m_slot = value; }
	}

	public bool isAlive
	{
		get { return m_state != MonsterState.Dead && m_state != MonsterState.Destroy; }
	}

	// The config is read on first use, so whoever makes the monster can set its type right after adding this.
	private void ensureConfig()
	{
		if (m_state != MonsterState.Standby)
		{
			return;
		}
		m_cfg = MonsterManager.instance.getMonsterConfig((int)monsterType);
		m_blood = m_cfg != null ? m_cfg.blood : 1;
		m_state = MonsterState.Idle;
	}

	private void Start()
	{
		ensureConfig();
	}

	// After a hit clip, and whenever no clip plays, it goes back to idling.
	private void Update()
	{
		if (m_cfg == null || !isAlive)
		{
			return;
		}
		Animation ani = animation;
		if (ani == null || !ani.isPlaying)
		{
			m_state = MonsterState.Idle;
			MonsterConfigItem.play(gameObject, m_cfg.m_idleList);
		}
	}

	public void hitByCoin(int damage)
	{
		ensureConfig();
		if (!isAlive || damage <= 0)
		{
			return;
		}
		m_blood -= damage;
		if (m_blood > 0)
		{
			m_state = MonsterState.HitStruggle;
			if (m_cfg != null)
			{
				MonsterConfigItem.play(gameObject, m_cfg.m_hitedList);
			}
			return;
		}
		m_state = MonsterState.Dead;
		MonsterConfigItem.AniCfg clip = m_cfg != null ? MonsterConfigItem.play(gameObject, m_cfg.m_deadList) : null;
		if (ZombieRoulette.onMonsterDied != null)
		{
			ZombieRoulette.onMonsterDied((int)monsterType);
		}
		// The dying clip plays out before the monster goes.
		Destroy(gameObject, clip != null ? clip.m_delayTime : 0f);
	}
}
