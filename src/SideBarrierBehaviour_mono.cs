using UnityEngine;

// The side barriers (scene object "pusherSideBarrierDynamic"): the diving-mask drop (BarrierUp) raises them along the
// table's sides so no coin falls off there; they sink again when the time given is up. A new start while they are up
// keeps them up for the longer of the two times.
public class SideBarrierBehaviour_mono : MonoBehaviour
{
	public const string OBJECT_NAME = "pusherSideBarrierDynamic";
	// How long a BarrierUp drop keeps them up (the hint counts it down).
	public const float UP_TIME = 10f;
	public const float RISE = 0.5f;
	public const float MOVE_TIME = 0.5f;

	private Vector3 m_down;
	private float m_upLeft;
	// 0 down .. 1 up.
	private float m_height;

	private void Awake()
	{
		m_down = transform.localPosition;
	}

	public void startMove(float upTime)
	{
		m_upLeft = Mathf.Max(m_upLeft, upTime);
	}

	private void Update()
	{
		if (m_upLeft > 0f)
		{
			m_upLeft -= Time.deltaTime;
		}
		float step = Time.deltaTime / MOVE_TIME;
		m_height = Mathf.Clamp01(m_upLeft > 0f ? m_height + step : m_height - step);
		transform.localPosition = m_down + new Vector3(0f, RISE * m_height, 0f);
	}
}
