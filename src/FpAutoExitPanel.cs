/*
 * Tracks how long the player goes without pressing a key while the forest party is shown. After
 * 300 seconds it shows a panel with a 60-second countdown. When that countdown runs out it quits
 * the game, and any key press before then removes the panel and resets both timers. The owner must
 * call Update every frame; while IsShow is false, the timers are held where they are, not reset.
 */
using UnityEngine;

public class FpAutoExitPanel
{
    private float m_noBetRunTime;
    private float m_cdTime;
    /// <summary>
    /// Idle seconds allowed before the countdown panel appears.
    /// </summary>
    private float NoBetStayTime = 300f;
    private GameObject m_parentPanel;
    private GameObject m_cdToEixtPanel;
    private UILabel m_cdLabel;

    public FpAutoExitPanel(GameObject parent)
    {
        m_parentPanel = parent;
        m_noBetRunTime = 0f;
        m_cdTime = 0f;
    }

    public void Update()
    {
        if (ForestPartyManager.instance.IsShow)
            countDownToExitGame();
    }

    private void countDownToExitGame()
    {
        if (Input.anyKey)
        {
            m_noBetRunTime = 0f;
            m_cdTime = 0f;

            if (m_cdToEixtPanel != null)
                Object.Destroy(m_cdToEixtPanel);

        } else {

            m_noBetRunTime += Helper_mono.GetRealTimeDelta();

            if (m_noBetRunTime >= NoBetStayTime)
            {
                // The panel and its label are created only once per countdown; a key press
                // destroys the panel, and the next countdown creates it again.
                if (m_cdToEixtPanel == null)
                {
                    m_cdToEixtPanel = NGUIComponentFactory.createPanel(m_parentPanel, "cdpanel", new Vector3(-98.49f, 100f, 0f));
                    UIAtlas iAtlas = SpriteAtlasManager.instance.getAtlas(107);
                    NGUIComponentFactory.createSprite<UISprite>(m_cdToEixtPanel, "exitTip", iAtlas, "autoExitTips", new Vector3(351f, 51f, 1f));
                    m_cdLabel = NGUIComponentFactory.createLabel(m_cdToEixtPanel, "cdTimeLab", GlobalFont.font, new Vector3(133.3799f, 2.423996f, -1f), 0, UIWidget.Pivot.Center, 20).GetComponent<UILabel>();
                }

                m_cdTime += Helper_mono.GetRealTimeDelta();
                // The displayed value is truncated and never goes below zero; for example,
                // m_cdTime 12.7 shows (47).
                int second = ((60 - m_cdTime) > 0) ? (int)(60 - m_cdTime) : 0;
                m_cdLabel.text = string.Format("({0})", second);

                if (m_cdTime >= 60)
                {
                    if (m_cdToEixtPanel != null)
                        Object.Destroy(m_cdToEixtPanel);

                    GameLogicUtil.QuitGame(true);
                }
            }
        }
    }
}
