/*
 * Counts down whole seconds with a one- or two-digit sprite display and an animated icon. Start
 * begins a count only when none is running. Update adds real time each frame, and every full
 * second it lowers the count and redraws the digits. Below 5 it also plays a tick sound if the
 * game is shown. When the count drops below zero, Update destroys the panel. A negative
 * m_countTime means idle; IsFinished reports this and ForceStop sets it.
 */
using System;

using UnityEngine;

public class FpTimePanel
{
	private float m_runTime;
    private float m_countTime;
    private UIAtlas m_foundationAtlas;
    private UIAtlas m_TimeAniAtlas;
    private GameObject m_timePanel;
    private GameObject m_tensDigits;
    private GameObject m_singleDigits;
    private GameObject m_parentPanel;

    public FpTimePanel(GameObject parentPanel)
	{
        m_parentPanel = parentPanel;
		// A value of -1 means idle, which both Start and Update check.
		this.m_countTime = -1f;
		this.m_foundationAtlas = SpriteAtlasManager.instance.getAtlas(200);
        this.m_TimeAniAtlas = SpriteAtlasManager.instance.getAtlas(234);
	}

    public void Start(int time)
	{
		if (this.m_countTime >= 0f)
		{
			return;
		}
		// m_runTime starts at one second, so the first Update draws a number right away. Start(10)
		// sets the count to 11, and that first tick shows 10. A time of zero or less counts down
		// from 30.
		this.m_runTime = 1f;
		if (time > 0)
		{
			this.m_countTime = time + 1;
		}
		else
		{
			this.m_countTime = 31f;
		}
        if (this.m_timePanel != null)
        {
            UnityEngine.Object.Destroy(this.m_timePanel);
        }
        this.m_timePanel = NGUIComponentFactory.createPanel(this.m_parentPanel, "timePanel", new Vector3(-140.04f, -36.504f, 0f), false);
        NGUIComponentFactory.createSpriteAni(this.m_timePanel, "01",new Vector3(78, 69, 1), new Vector3(28.08009f, 82.33594f, 0f), this.m_TimeAniAtlas, 8, true, UIWidget.Pivot.Center, false, UISpriteAnimation.AniMode.Sequence);
	}

	public void Update()
	{
		if (this.m_countTime < 0f)
		{
			return;
		}
        // Real time is used, so the count keeps running even if the game time scale changes.
        this.m_runTime += Helper_mono.GetRealTimeDelta();
		if (this.m_runTime >= 1f)
		{
			this.m_runTime = 0f;
			this.m_countTime -= 1f;
			if (this.m_countTime < 0f)
			{
				if (this.m_timePanel != null)
				{
					UnityEngine.Object.Destroy(this.m_timePanel);
				}
				return;
			}
			// The tick sounds on the ticks that show 4, 3, 2, 1 and 0, but only while the game is
			// shown.
			if (this.m_countTime < 5f)
			{
				if (ForestPartyManager.instance.IsShow)
				{
                    AudioManager.instance.PlayAudio("daoshu.ogg", 0f, false, 0f, false);
                }
			}
            if (this.m_tensDigits != null)
            {
                UnityEngine.Object.Destroy(this.m_tensDigits);
            }
            if (this.m_singleDigits != null)
            {
                UnityEngine.Object.Destroy(this.m_singleDigits);
            }
            // For 27, tens is 2 and single is 7. Digits 0 to 3 use "number{n}" sprites, and other
            // digits use the plain digit as the sprite name.
            int tensDigits = (int)(this.m_countTime / 10f);
            int singleDigits = (int)((int)this.m_countTime % 10f);
            if (tensDigits > 0)
            {
                string spriteName = string.Empty;
                if (tensDigits >= 0 && tensDigits <= 3)
                {
                    spriteName = string.Format("number{0}", tensDigits);
                }
                else
                {
                    spriteName = tensDigits.ToString();
                }
                this.m_tensDigits = NGUIComponentFactory.createSprite<UISprite>(this.m_timePanel, "tenDigits", this.m_foundationAtlas, spriteName, new Vector3(20f, 28f, 1f), new Vector3(16.10012f, 71.60397f, -1f), UIWidget.Pivot.Center, false);
                if (singleDigits >= 0 && singleDigits <= 3)
                {
                    spriteName = string.Format("number{0}", singleDigits);
                }
                else
                {
                    spriteName = singleDigits.ToString();
                }
                this.m_singleDigits = NGUIComponentFactory.createSprite<UISprite>(this.m_timePanel, "singleDigits", this.m_foundationAtlas, spriteName, new Vector3(20f, 28f, 1f), new Vector3(35.84803f, 71.60397f, -1f), UIWidget.Pivot.Center, false);
            }
            else
            {
                // A lone digit is placed at x 28.31, between the two-digit positions 16.10 and
                // 35.85.
                this.m_singleDigits = NGUIComponentFactory.createSprite<UISprite>(this.m_timePanel, "singleDigits", this.m_foundationAtlas, (singleDigits >= 0 && singleDigits <= 3) ? string.Format("number{0}", singleDigits) : singleDigits.ToString(), new Vector3(20f, 28f, 1f), new Vector3(28.30798f, 71.60397f, -1f), UIWidget.Pivot.Center, false);
            }
		}
	}

	public bool IsFinished()
	{
		return (this.m_countTime < 0f);
	}

    /// <summary>
    /// The count becomes idle at once, so Update stops and a new Start is allowed.
    /// </summary>
    public void ForceStop()
    {
        this.m_countTime = -1;
        if (this.m_timePanel != null)
        {
            UnityEngine.Object.Destroy(this.m_timePanel);
        }
    }
}
