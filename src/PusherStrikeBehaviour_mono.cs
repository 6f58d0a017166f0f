using UnityEngine;

// The pusher plate (scene object "pusherStrike"): it slides toward the player (-z) and back, and the engine's physics
// lets it push the coins. A clear-push command (the referee's flag drop, or the debug button) lengthens the strokes for
// CLEAR_PUSH_TIME so the plate sweeps the table; commands given meanwhile run one after another. It stands still while
// Com.PAUSE_STRIKE is set (a balance request is out) and while it is switched off (the forest party).
public class PusherStrikeBehaviour_mono : MonoBehaviour
{
	public const float STROKE = 1.5f;
	public const float CLEAR_STROKE = 3f;
	// Seconds for one stroke, out and back.
	public const float PERIOD = 4f;
	public const float CLEAR_PUSH_TIME = 10f;

	private Vector3 m_origin;
	private float m_phase;
	private int m_clearCmds;
	private float m_clearLeft;

	private void Awake()
	{
		GameKernalObjects.s_pusherStrike = this;
		m_origin = transform.localPosition;
	}

	public void AddClearPushCmd()
	{
		++m_clearCmds;
	}

	public void SetAcitve(bool active)
	{
		enabled = active;
	}

	private void Update()
	{
		if (Com.PAUSE_STRIKE)
		{
			return;
		}
		if (m_clearLeft <= 0f && m_clearCmds > 0)
		{
			--m_clearCmds;
			m_clearLeft = CLEAR_PUSH_TIME;
		}
		float stroke = m_clearLeft > 0f ? CLEAR_STROKE : STROKE;
		m_clearLeft -= Time.deltaTime;
		m_phase = (m_phase + Time.deltaTime / PERIOD) % 1f;
		float reach = stroke * 0.5f * (1f - Mathf.Cos(2f * Mathf.PI * m_phase));
		transform.localPosition = m_origin - new Vector3(0f, 0f, reach);
	}
}
