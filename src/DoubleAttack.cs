/*
 * Pulses the launcher's material colour between its starting colour and red for a set time, then
 * restores the starting colour. Init captures the colours, OnEnter starts a run, and OnUpdate must
 * be called each frame to advance it.
 */
using UnityEngine;

public class DoubleAttack
{
    private GameObject m_bulletLancher;
    private Color m_beginColor;
    private Color m_endColor;
    private Color m_curColor;
    private float m_runTime;
    private float m_time;
    private float m_startTime;
    /// <summary>
    /// Length of each half-pulse: 0.3 s toward red, then 0.3 s back, so one full pulse takes about
    /// 0.6 s.
    /// </summary>
    private float m_cycTime = 0.3f;
    private bool m_isFinish;
    private bool m_flag;

    public void Init( GameObject obj)
    {
        m_bulletLancher = obj;
        m_beginColor = m_bulletLancher.renderer.material.color;
        m_endColor = Color.red;
    }

    public void OnEnter(float time)
    {
        m_curColor = m_beginColor;
        m_time = time;
        m_startTime = Time.time;
        m_runTime = 0;
        m_isFinish = false;
        m_flag = true;
    }

    public void OnUpdate()
    {
        if (m_isFinish)
        {
            return;
        }

        // Before any OnEnter, m_time and m_startTime are both 0, so the first OnUpdate ends here
        // at once and writes back the starting colour.
        if (Time.time - m_startTime >= m_time)
        {
            m_isFinish = true;
            m_bulletLancher.renderer.material.color = m_beginColor;
            return;
        }

        m_runTime += Time.deltaTime;
        if (m_flag)
        {
            if (m_runTime <= m_cycTime)
            {
                // Example: at m_runTime 0.15 the colour is halfway between the starting colour and
                // red.
                m_curColor = Color.Lerp(m_beginColor, m_endColor, m_runTime / m_cycTime);
            }
            else
            {
                m_flag = false;
                m_runTime = 0f;
            }
        }
        else
        {
            if (m_runTime < m_cycTime)
            {
                m_curColor = Color.Lerp(m_endColor, m_beginColor, m_runTime / m_cycTime);
            }
            else
            {
                m_flag = true;
                m_runTime = 0;
            }
        }

        m_bulletLancher.renderer.material.color = m_curColor;
    }

    public bool IsFinish()
    {
        return m_isFinish;
    }
    
    public void OnExit()
    {

    }
}
