using UnityEngine;

/// <summary>
/// A timed tween run by AUIStage.update: reports the eased factor (0 to 1) through onProgress, then
/// onFinished once, then onFinishedAndDisabled if no handler restarted it.
/// </summary>
public class AUITweener
{
	public enum TweenMethod
	{
		Linear, EaseInOut
	}

	public delegate void OnFinished(AUITweener tweener);
	public delegate void OnProgress(float factor);

	public OnProgress onProgress;
	public OnFinished onFinished;
	public OnFinished onFinishedAndDisabled;
	public TweenMethod method = TweenMethod.Linear;

	private float m_duration;
	private float m_elapsed;
	private bool m_running;

	public AUITweener(float duration)
	{
		m_duration = duration;
	}

	public float duration
	{
		get { return m_duration; }
	}

	public bool isRunning
	{
		get { return m_running; }
	}

	public void SetDuration(float duration)
	{
		m_duration = duration;
	}

	/// <summary>
	/// Starts from the beginning, also when already running.
	/// </summary>
	public void StartTween()
	{
		m_elapsed = 0f;
		m_running = true;
		AUIStage.instance.addUpdater(update);
	}

	private bool update(float deltaTime)
	{
		if (!m_running)
		{
			return false;
		}
		m_elapsed += deltaTime;
		float t = m_duration > 0f ? Mathf.Clamp01(m_elapsed / m_duration) : 1f;
		if (onProgress != null)
		{
			onProgress(method == TweenMethod.EaseInOut ? t * t * (3f - 2f * t) : t);
		}
		if (t >= 1f)
		{
			m_running = false;
			if (onFinished != null)
			{
				onFinished(this);
			}
			if (!m_running && onFinishedAndDisabled != null)
			{
				onFinishedAndDisabled(this);
			}
		}
		return m_running;
	}
}
