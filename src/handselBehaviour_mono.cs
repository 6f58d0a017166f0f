using UnityEngine;

/// <summary>
/// The lucky wheel's spin, on the wheel scene's root: StartRotate turns the pointer some full turns and stops it on the
/// given slot of the 12, slowing down to the end; m_IsFinishRotate is false while it turns. When it stops, the slot is
/// highlighted on the handsel screen, the win shows after RESULT_DELAY and the game ends RESULT_TIME later.
/// </summary>
public class handselBehaviour_mono : MonoBehaviour
{
	private const int SLOT_COUNT = 12;
	private const int TURNS = 5;
	private const float ROTATE_TIME = 6f;
	private const float RESULT_DELAY = 2f;
	private const float RESULT_TIME = 10f;

	public bool m_IsFinishRotate = true;

	private Transform m_pointer;
	private float m_startY;
	private float m_angle;
	private float m_runTime;

	public void StartRotate(int slot)
	{
		if (m_pointer == null)
		{
			m_pointer = transform.FindChild("scene/Animation/SG_pointer");
			if (m_pointer == null)
			{
				m_pointer = transform;
			}
		}
		m_startY = m_pointer.localEulerAngles.y;
		// From the current heading to the slot's, plus the full turns.
		float target = slot * 360f / SLOT_COUNT;
		float delta = (target - m_startY) % 360f;
		m_angle = 360f * TURNS + (delta < 0f ? delta + 360f : delta);
		m_runTime = 0f;
		m_IsFinishRotate = false;
	}

	void Update()
	{
		if (m_IsFinishRotate)
		{
			return;
		}
		m_runTime += Time.deltaTime;
		float t = Mathf.Clamp01(m_runTime / ROTATE_TIME);
		float eased = 1f - (1f - t) * (1f - t) * (1f - t);
		m_pointer.localEulerAngles = new Vector3(0f, m_startY + m_angle * eased, 0f);
		if (t >= 1f)
		{
			m_IsFinishRotate = true;
			HandselGUIImpl_mono gui = GameKernalObjects.s_handselGUIImpl;
			if (gui != null && gui.animalShow != null)
			{
				gui.animalShow.HighLightCurJackpot();
			}
			Invoke("showResult", RESULT_DELAY);
		}
	}

	void showResult()
	{
		LoadHandselGame.instance.ShowResult();
		Invoke("endGame", RESULT_TIME);
	}

	void endGame()
	{
		LoadHandselGame.instance.EndHandselGame();
	}
}
