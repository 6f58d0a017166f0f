using System.Collections;
using UnityEngine;

// Base of the hints that show one banner for the length of a timed bonus (double attack, auto attack): it fades
// in, stays, fades out over the last second and hands the hint manager on. A force stop fades out at once.
public abstract class TimedSmallGameHint : Ihint
{
	private SmallGameHintMgr m_mgr;
	private GameObject m_panel;
	private TweenAlpha m_fading;
	private float m_stayTime;
	private bool m_isFinish = true;
	private bool m_leaving;

	// The banner's panel name and its sprite in the foundation atlas.
	protected abstract string panelName { get; }
	protected abstract string spriteName { get; }

	public override void OnInit(MonoBehaviour mgr)
	{
		m_mgr = (SmallGameHintMgr)mgr;
		m_panel = NGUIComponentFactory.createPanel(NGUIPanelObjects.s_hintPanel, panelName, new Vector3(0, 100, 11), false);
		// At the left edge, where the other drop hints show.
		GameObject sprite = NGUIComponentFactory.createSprite<UISprite>(m_panel, spriteName, GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas,
			spriteName, new Vector3(-(Screen.width - 220) / 2, -30, 0), UIWidget.Pivot.Center, true);
		m_fading = sprite.AddComponent<TweenAlpha>();
		m_fading.duration = 1f;
		m_panel.SetActive(false);
	}

	// time: seconds the banner is up, fades included.
	public override void OnEnter(float time = 1f)
	{
		m_stayTime = time;
		m_isFinish = false;
		m_leaving = false;
		m_panel.SetActive(true);
		fade(0f, 1f);
		StartCoroutine(stay());
	}

	public override void OnForceStop()
	{
		if (m_isFinish || m_leaving)
		{
			return;
		}
		StopAllCoroutines();
		StartCoroutine(disAppear());
	}

	private IEnumerator stay()
	{
		yield return new WaitForSeconds(m_stayTime - 1f);
		yield return StartCoroutine(disAppear());
	}

	private IEnumerator disAppear()
	{
		m_leaving = true;
		fade(1f, 0f);
		yield return new WaitForSeconds(1f);
		m_isFinish = true;
		m_panel.SetActive(false);
		m_mgr.CurHintFinished();
	}

	private void fade(float from, float to)
	{
		m_fading.from = from;
		m_fading.to = to;
		m_fading.Reset();
		m_fading.Play(true);
	}
}
