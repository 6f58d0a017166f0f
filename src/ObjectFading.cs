using System.Collections.Generic;
using UnityEngine;

// Shows or hides its object through tweens: show() runs onShowBefore, plays the show tweens from their start and runs
// onShowAfter once all have finished (at once when there are none); hide() does the same with the hide tweens.
// A show stops a running hide and the other way round. What "shown" means (active, on screen) is up to the hooks and tweens.
public class ObjectFading : MonoBehaviour
{
	public delegate void FadingEvent(ObjectFading fading);

	public FadingEvent onShowBefore;
	public FadingEvent onShowAfter;
	public FadingEvent onHideBefore;
	public FadingEvent onHideAfter;

	private List<UITweener> m_showTweeners = new List<UITweener>();
	private List<UITweener> m_hideTweeners = new List<UITweener>();
	// The tweens of the fade under way, and how many have yet to finish.
	private List<UITweener> m_running;
	private int m_left;

	public void addShowTweener(UITweener tweener)
	{
		addTweener(tweener, m_showTweeners);
	}

	public void addHideTweener(UITweener tweener)
	{
		addTweener(tweener, m_hideTweeners);
	}

	private void addTweener(UITweener tweener, List<UITweener> list)
	{
		// It waits for its fade instead of playing at once.
		tweener.enabled = false;
		tweener.onFinished += tweenerFinished;
		list.Add(tweener);
	}

	public void show()
	{
		fade(m_showTweeners, onShowBefore);
	}

	public void hide()
	{
		fade(m_hideTweeners, onHideBefore);
	}

	private void fade(List<UITweener> tweeners, FadingEvent before)
	{
		if (m_running != null)
		{
			foreach (UITweener tweener in m_running)
			{
				tweener.enabled = false;
			}
		}
		m_running = tweeners;
		m_left = tweeners.Count;
		if (before != null)
		{
			before(this);
		}
		// The hook may have started another fade.
		if (m_running != tweeners)
		{
			return;
		}
		foreach (UITweener tweener in tweeners)
		{
			tweener.Reset();
			tweener.Play(true);
		}
		if (m_left == 0)
		{
			finish();
		}
	}

	private void tweenerFinished(UITweener tweener)
	{
		if (m_running != null && m_running.Contains(tweener) && --m_left == 0)
		{
			finish();
		}
	}

	private void finish()
	{
		FadingEvent after = m_running == m_showTweeners ? onShowAfter : onHideAfter;
		m_running = null;
		if (after != null)
		{
			after(this);
		}
	}
}
