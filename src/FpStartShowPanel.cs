/*
 * Plays a start banner that zooms in from four times its size while turning once over 0.3 s, and
 * destroys it once Update has counted two seconds. After that, each Update checks the current
 * result type. For CaptureAllInOneNet it shows three one-second flash animations once, and 1.2 s
 * later asks the game logic to create stones, also once. Start resets the timer and both flags;
 * the owner must call Update every frame for any of this to advance.
 */
using System;

using UnityEngine;

internal class FpStartShowPanel
{
	private const float Duration = 2f;
	private bool m_isFinished;
	private float m_runTime;
	private GameObject m_parentPanel;
	private GameObject m_startPanel;
	private GameObject m_flashingAni;
	private bool m_isPlayFlashAni;
	private bool m_isInstanceStone;

	public FpStartShowPanel(GameObject parent)
	{
		// Because this starts as true, Update goes straight to the result-type check until Start
		// is first called.
		this.m_isFinished = true;
		this.m_parentPanel = parent;
	}

	public void Start()
	{
		this.m_isFinished = false;
		this.m_runTime = 0f;
		if (this.m_startPanel != null)
		{
			UnityEngine.Object.Destroy(this.m_startPanel);
		}
		UIAtlas atlas = SpriteAtlasManager.instance.getAtlas(0x6b);
		this.m_startPanel = NGUIComponentFactory.createPanel(this.m_parentPanel, "StartPanel", new Vector3(-110.916f, 68.79597f, 0f), false);
		NGUIComponentFactory.createSprite<UISprite>(this.m_startPanel, "gameStartTips", atlas, "gameStartTips", new Vector3(408f, 166f, 1f), new Vector3(0f, 0f, 0f), UIWidget.Pivot.Center, false);
		TweenScale scale = this.m_startPanel.AddComponent<TweenScale>();
		scale.to = new Vector3(1f, 1f, 1f);
		// The banner starts at scale (4, 4, 4) and settles at normal size.
		scale.from = scale.to * 4f;
		scale.duration = 0.3f;
		TweenEulerAngles angles = this.m_startPanel.AddComponent<TweenEulerAngles>();
		angles.from = new Vector3(0f, 0f, 0f);
		angles.to = new Vector3(0f, 0f, 360f);
		angles.duration = 0.3f;
		// Clearing both flags lets the flash and stone steps run again after the next banner.
		this.m_isPlayFlashAni = false;
		this.m_isInstanceStone = false;
	}

	public void Update()
	{
		if (this.m_isFinished)
		{
			FpGameRetData.FpResult_E eResultType = (FpGameRetData.FpResult_E)ForestPartyManager.instance.m_data.gameRetData.ResultType;
			if (eResultType == FpGameRetData.FpResult_E.CaptureAllInOneNet)
			{
				if (!this.m_isPlayFlashAni)
				{
					// m_runTime still holds the banner time, at least 2 s, so it is reset here and
					// reused as the delay before the stones.
					this.m_runTime = 0f;
					this.m_isPlayFlashAni = true;
					this.ShowFlashingAni();
				}
				else if (!this.m_isInstanceStone)
				{
					this.m_runTime += Time.deltaTime;
					// The stones come 1.2 s after the flashes start, and each flash is destroyed
					// after 1 s.
					if (this.m_runTime >= 1.2f)
					{
						ForestPartyManager.instance.m_gameLogic.m_seLogic.InstanceStones();
						this.m_isInstanceStone = true;
					}
				}
			}
		}
		else
		{
			this.m_runTime += Time.deltaTime;
			// The banner is removed once two seconds have passed since Start, measured with scaled
			// frame time.
			if (this.m_runTime >= 2f)
			{
				this.m_isFinished = true;
				UnityEngine.Object.Destroy(this.m_startPanel);
			}
		}
	}

	private void ShowFlashingAni()
	{
		UIAtlas atlas = SpriteAtlasManager.instance.getAtlas(0xf4);
		// Three copies are created at different positions, and each is destroyed after 1 s. The
		// field keeps only the last one.
		this.m_flashingAni = NGUIComponentFactory.createSpriteAni(this.m_parentPanel, "01", new Vector3(171.2f, 336f, 1f), new Vector3(-212.9282f, 228.1101f, 3f), atlas, 6, false, UIWidget.Pivot.Center, false, UISpriteAnimation.AniMode.Sequence);
		UnityEngine.Object.Destroy(this.m_flashingAni, 1f);
		this.m_flashingAni = NGUIComponentFactory.createSpriteAni(this.m_parentPanel, "01", new Vector3(214f, 420f, 1f), new Vector3(-103.18f, 150.6879f, 3f), atlas, 6, false, UIWidget.Pivot.Center, false, UISpriteAnimation.AniMode.Sequence);
		UnityEngine.Object.Destroy(this.m_flashingAni, 1f);
		this.m_flashingAni = NGUIComponentFactory.createSpriteAni(this.m_parentPanel, "01", new Vector3(171.2f, 336f, 1f), new Vector3(12.52602f, 235.3701f, 3f), atlas, 6, false, UIWidget.Pivot.Center, false, UISpriteAnimation.AniMode.Sequence);
		UnityEngine.Object.Destroy(this.m_flashingAni, 1f);
	}
}
