using System.Collections.Generic;
using UnityEngine;

// The pullpar: the prize wheel of three rings (PullarLayer_E) beside the pusher table ("pullpar" in the pfPullpar prefab).
// The host decides what it gives; StartPullpar hands it the drops, which it plays one after another:
//   Rotating (ROTATE_TIME) -> Stay_Showing: the drop lights up (SHOW_TIME) -> the drop takes effect, or lands on the table
//   -> SmallGameRunning for a timed drop (the small games below) until its time is up or ForceStopStayShowEnd -> next / Idle.
// While paused (a balance request is out) it stands still and starts nothing. It keeps state only; the wheel's art is the prefab's.
public class Pullpar : MonoBehaviour
{
	public const float ROTATE_TIME = 3f;
	public const float SHOW_TIME = 2f;

	// The ring of the drop being played; back to the outer ring when the pullpar is idle.
	public static PullarLayer_E s_curLayer = PullarLayer_E.OutLayer;

	private readonly Queue<PullparDropItem> m_items = new Queue<PullparDropItem>();
	private PullparDropItem m_curItem;
	private PullparState m_state = PullparState.Idle;
	private float m_stateLeft;
	private bool m_paused;

	private void Awake()
	{
		GameKernalObjects.s_pullpar = this;
	}

	public void StartPullpar(List<PullparDropItem> items)
	{
		foreach (PullparDropItem item in items)
		{
			m_items.Enqueue(item);
		}
	}

	// The kind of the drop being played, None when idle.
	public DropItemSubType GetCurDropItem()
	{
		return m_curItem == null ? DropItemSubType.DropItemSubType_None : m_curItem.subType;
	}

	public void PausePullpar()
	{
		m_paused = true;
	}

	public void RestartPullar()
	{
		m_paused = false;
	}

	// Ends the small game being run now (the auto attack has fired its shots).
	public void ForceStopStayShowEnd()
	{
		if (m_state == PullparState.SmallGameRunning)
		{
			finishItem();
		}
	}

	private void Update()
	{
		if (m_paused)
		{
			return;
		}
		if (m_state == PullparState.Idle)
		{
			if (m_items.Count > 0)
			{
				m_curItem = m_items.Dequeue();
				s_curLayer = (PullarLayer_E)Mathf.Clamp(m_curItem.layer, (int)PullarLayer_E.OutLayer, (int)PullarLayer_E.ThirdLayer);
				enterState(PullparState.Rotating, ROTATE_TIME);
			}
			return;
		}
		m_stateLeft -= Time.deltaTime;
		if (m_stateLeft > 0f)
		{
			return;
		}
		if (m_state == PullparState.Rotating)
		{
			enterState(PullparState.Stay_Showing, SHOW_TIME);
		}
		else if (m_state == PullparState.Stay_Showing)
		{
			takeEffect();
			float runTime = smallGameTime(m_curItem.subType);
			if (runTime > 0f && !m_curItem.toTable)
			{
				enterState(PullparState.SmallGameRunning, runTime);
			}
			else
			{
				finishItem();
			}
		}
		else
		{
			finishItem();
		}
	}

	private void enterState(PullparState state, float time)
	{
		m_state = state;
		m_stateLeft = time;
	}

	private void takeEffect()
	{
		if (m_curItem.toTable)
		{
			TabledDropItemBehaviour.drop(m_curItem, transform.position);
		}
		else
		{
			m_curItem.takeEffect();
		}
	}

	private void finishItem()
	{
		m_curItem = null;
		m_state = PullparState.Idle;
		if (m_items.Count == 0)
		{
			s_curLayer = PullarLayer_E.OutLayer;
		}
	}

	// Seconds that a small game keeps the pullpar busy: the attack drops as their names say (an auto attack fires one shot a
	// second, Com.AUTO_RUN_TIME), the super cannon and the jackpot's shot as long as the super cannon's hint (13 s).
	private static float smallGameTime(DropItemSubType type)
	{
		switch (type)
		{
			case DropItemSubType.DropItemSubType_DoubleAttack_5: return 5f;
			case DropItemSubType.DropItemSubType_DoubleAttack_10: return 10f;
			case DropItemSubType.DropItemSubType_AutoAttack_10: return 10f * Com.AUTO_RUN_TIME;
			case DropItemSubType.DropItemSubType_AutoAttack_30: return 30f * Com.AUTO_RUN_TIME;
			case DropItemSubType.DropItemSubType_SuperCannon: return 13f;
			case DropItemSubType.DropItemSubType_Jackpot: return 13f;
		}
		return 0f;
	}
}
