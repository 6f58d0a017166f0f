/*
 * Cycles an object through randomly chosen idle animations. Init clamps each configured clip to
 * hold its last frame and starts one, then Update picks another as soon as the current clip's
 * normalized time reaches 1.
 */
using UnityEngine;
/// <summary>
/// 展示动物站立动作
/// </summary>
public class AnimalAniBehaviour_mono:MonoBehaviour
{
    private FpMonsterCfg m_cfg;
    private int m_rand;

    public void Init(FpMonsterCfg cfg)
    {
        m_cfg = cfg;
        if (m_cfg.m_idleList.Count <= 0)
        {
            Debug.LogError("error");
            return;
        }
        for (int i = 0; i < m_cfg.m_idleList.Count; i++ )
        {
            // ClampForever holds the last frame instead of looping, so normalizedTime can reach 1
            // and trigger the next pick in Update.
            animation[m_cfg.m_idleList[i].m_name].wrapMode = WrapMode.ClampForever;
        }

        randPlayAni();
    }
    void Update()
    {
        if (animation[m_cfg.m_idleList[m_rand].m_name].normalizedTime >= 1f)
        {
            randPlayAni();
        }
    }

    private void randPlayAni()
    {
        m_rand = UnityEngine.Random.Range(0, m_cfg.m_idleList.Count);
        string aniName = m_cfg.m_idleList[m_rand].m_name;
        animation[aniName].speed = m_cfg.m_idleList[m_rand].m_speed;
        gameObject.animation.Play(aniName);
    }
}
