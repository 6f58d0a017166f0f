using UnityEngine;

/// <summary>
/// Measures the real (unscaled) time of each frame for the countdowns that must ignore the time scale.
/// </summary>
public class Helper_mono : MonoBehaviour
{
	private static float s_realDelta = 0f;
	private float m_lastRealTime;

	public static float GetRealTimeDelta()
	{
		return s_realDelta;
	}

	void Awake()
	{
		m_lastRealTime = Time.realtimeSinceStartup;
	}

	void Update()
	{
		float now = Time.realtimeSinceStartup;
		s_realDelta = now - m_lastRealTime;
		m_lastRealTime = now;
	}
}
