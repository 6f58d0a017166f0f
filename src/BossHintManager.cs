/*
 * Routes boss hint requests to three hint components, adding each to its own GameObject on first
 * use and initialising it once. Awake publishes the instance through GameKernalObjects so other
 * code can reach it. Arrival and departure share one component, while the intro and the defeat
 * banner each have their own.
 */
using UnityEngine;

public class BossHintManager : MonoBehaviour
{
    public enum BossHint_E
    {
        BOSS_APPEAR,
        BOSS_INTRO,
        BOSS_LEAVE,
        BOSS_DIE
    }

    private BossAppearAndDisAppaer m_bossAppAndDisApp;
    private BossIntro m_bossIntro;
    private BossDie m_bossDie;
    private void Awake()
    {
        GameKernalObjects.s_bossHintMgr = this;
    }
    /// <summary>
    /// type matters only for BOSS_INTRO and BOSS_DIE, where it picks the banner; it defaults to the
    /// lion boss.
    /// </summary>
    public void BossHint(BossHintManager.BossHint_E state , MonsterType type = MonsterType.BOSS_BIG_LION)
    {
        switch (state)
        {
            case BossHintManager.BossHint_E.BOSS_APPEAR :
            case BossHintManager.BossHint_E.BOSS_LEAVE :
                if (m_bossAppAndDisApp == null)
                {
                    m_bossAppAndDisApp = gameObject.AddComponent<BossAppearAndDisAppaer>();
                    m_bossAppAndDisApp.OnInit(this);
                }
                // OnEnter runs before ChangeBg here; the component reads the state only when its
                // stay coroutine ends, several seconds later.
                m_bossAppAndDisApp.OnEnter(0f);
                m_bossAppAndDisApp.ChangeBg(state);
                break;
            case BossHintManager.BossHint_E.BOSS_INTRO :
                if (m_bossIntro == null)
                {
                    m_bossIntro = gameObject.AddComponent<BossIntro>();
                    m_bossIntro.OnInit(this);
                }
                // ChangeBg must come first, because BossIntro.OnEnter does nothing until a banner
                // has been chosen.
                m_bossIntro.ChangeBg(type);
                m_bossIntro.OnEnter(0f);
                break;
            case BossHintManager.BossHint_E.BOSS_DIE :
                if (m_bossDie == null)
                {
                    m_bossDie = gameObject.AddComponent<BossDie>();
                    m_bossDie.OnInit(this);
                }
                m_bossDie.ChangeBg(type);
                m_bossDie.OnEnter(0f);
                ForceStop(state);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Only BOSS_LEAVE has an effect, and it needs m_bossAppAndDisApp to have been created by an
    /// earlier APPEAR or LEAVE request.
    /// </summary>
    public void ForceStop(BossHintManager.BossHint_E state)
    {
        if (state == BossHint_E.BOSS_LEAVE)
        {
            m_bossAppAndDisApp.OnForceStop();
        }
    }
}
