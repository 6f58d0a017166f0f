/*
 * Shows a bonus readout under the parent panel: a sprite animation and a label that, while
 * running, Update rerolls to a random number every 0.15 seconds. Stop freezes the animation,
 * writes the real amount and may play a sound; ReStart lets Update roll numbers again. The owner
 * must call Update each frame. activeJackpotTips separately creates a tips panel on the parent the
 * first time it is enabled and destroys it when disabled.
 */
using UnityEngine;

public class FpBonusPanel
{
    private GameObject m_bonusPanel;
    private GameObject m_jackpotTipsPanel;
    private GameObject m_parentPanel;

    private UILabel m_bonusText;

    private UIAtlas m_fpAtlas;
    private UIAtlas m_bonusAniAtlas;
    private UISpriteAnimation m_bonusAni;

    /// <summary>
    /// While true, Update returns at once, so the label keeps the amount Stop wrote.
    /// </summary>
    private bool m_isStop;
    /// <summary>
    /// Seconds since the last reroll. Starting it at SpanTime makes the first running Update roll a
    /// number immediately.
    /// </summary>
    private float m_runTime;
    private float SpanTime = 0.15f;

    public FpBonusPanel(GameObject parentPanel)
    {
        m_parentPanel = parentPanel;
        m_bonusPanel = NGUIComponentFactory.createPanel(parentPanel, "BonusPanel", new Vector3(148.3328f, -35.66214f, 3), false);

        m_fpAtlas = SpriteAtlasManager.instance.getAtlas((int)SpriteAtlasID_E.ForestParty);
        m_bonusAniAtlas = SpriteAtlasManager.instance.getAtlas((int)SpriteAtlasID_E.ForestPartyBonusAni);

        m_bonusAni = NGUIComponentFactory.createSpriteAni(m_bonusPanel, "01", new Vector3(263, 59, 1), new Vector3(0.1159363f, -1.499969f, 0), m_bonusAniAtlas, 0, true, UIWidget.Pivot.Center, false, UISpriteAnimation.AniMode.Sequence).GetComponent<UISpriteAnimation>();

        m_bonusText = NGUIComponentFactory.createLabel(m_bonusPanel, "bonusText", GlobalFont.font, new Vector3(112.3201f, 1.404022f, -1), 0, UIWidget.Pivot.Right, 35, 0xffffff00, UILabel.Effect.None, 0xff484848, true).GetComponent<UILabel>();
        m_isStop = false;
        m_runTime = SpanTime;
    }

    public void Stop(int num)
    {
        m_isStop = true;

        // A rate of zero holds the animation on its current frame. ReStart does not restore it;
        // only Update does, and only for a Jackpot result.
        m_bonusAni.framesPerSecond = 0;
        m_bonusText.text = num.ToString();

        // The label gets num in every case; the sound plays only when the game is shown and this
        // round's bonus is above zero.
        if (ForestPartyManager.instance.IsShow &&
            ForestPartyManager.instance.m_data.gameRetData.fpBonus > 0)
        {
            AudioManager.instance.PlayAudio("gongxizhongcaijin.mp3", 0, false, 0, false);
        }
    }

    public void ReStart()
    {
        if (m_isStop)
        {
            m_isStop = false;
        }
    }

    public void Update()
    {
        if (m_isStop) return;

        // The inequality check keeps the rate from being reassigned every frame once it is already
        // 8.
        if (ForestPartyManager.instance.m_data.gameRetData.ResultType == (int)FpGameRetData.FpResult_E.Jackpot
            && m_bonusAni != null
            && m_bonusAni.framesPerSecond!=8)
        {
            m_bonusAni.framesPerSecond = 8;
        }

        m_runTime += Time.deltaTime;
        // The timer resets to zero rather than subtracting SpanTime, so overshoot is dropped. The
        // integer Range excludes its upper bound, giving values from 1000 to 999999.
        if (m_runTime >= SpanTime)
        {
            m_runTime = 0;
            m_bonusText.text = UnityEngine.Random.Range(1000, 1000000).ToString();
        }
    }

    public void activeJackpotTips(bool enable)
    {
        if (enable)
        {
            // Repeated enables reuse the existing panel instead of stacking new ones.
            if (m_jackpotTipsPanel == null)
            {
                m_jackpotTipsPanel = NGUIComponentFactory.createPanel(m_parentPanel, "jackpotPanel",
                    new Vector3(-113.7239f, -81.43265f, 3), false);
                UILabel lab = NGUIComponentFactory.createLabel(m_jackpotTipsPanel, "jackpotTips", GlobalFont.font,
                    new Vector3(0, 0, 0), 0, UIWidget.Pivot.Center, 25, 0xffffff00, UILabel.Effect.None, 0xff484848, true).GetComponent<UILabel>();
                lab.text = I18NReposite.instance.getResString(94);
            }
        }
        else
        {
            if (m_jackpotTipsPanel != null)
            {
                GameObject.Destroy(m_jackpotTipsPanel);
            }
        }
    }
}
