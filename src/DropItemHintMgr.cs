using UnityEngine;

// Plays the drop-item hints (DropItemHint_E) one at a time. Each gets an object of its own under the hint panel with its Ihint, which
// removes that object itself and calls DoNext when done; requests that come meanwhile wait in turn.
public class DropItemHintMgr : MonoBehaviour
{
	private class HintRequest : IRequestCommand
	{
		private DropItemHintMgr m_mgr;
		private DropItemHint_E m_type;
		private float m_param;

		public HintRequest(DropItemHintMgr mgr, DropItemHint_E type, float param)
		{
			m_mgr = mgr;
			m_type = type;
			m_param = param;
		}

		public void exec()
		{
			m_mgr.PlayHint(m_type, m_param);
		}
	}

	private RequestQueue m_queue = new RequestQueue();
	private bool m_busy;

	// param goes to the hint's OnEnter: the ClientItem id of the stone for Gemstone (GetGemstoneHint), unused for NewYearKCoin.
	public void PlayHint(DropItemHint_E type, float param = 0f)
	{
		if (m_busy)
		{
			m_queue.addRequest(new HintRequest(this, type, param));
			return;
		}
		GameObject parent = NGUIPanelObjects.s_hintPanel != null ? NGUIPanelObjects.s_hintPanel : gameObject;
		GameObject go = NGUITools.AddChild(parent);
		go.name = "dropItemHint_" + type;
		Ihint hint;
		switch (type)
		{
			case DropItemHint_E.Gemstone:
				hint = go.AddComponent<GetGemstoneHint>();
				break;
			case DropItemHint_E.NewYearKCoin:
				hint = go.AddComponent<NyKCoinHint>();
				break;
			default:
				// The boxes show through the table drop itself (GetGoldBoxHint); no queued hint.
				Debug.LogWarning("DropItemHintMgr: no hint for " + type);
				Destroy(go);
				return;
		}
		m_busy = true;
		hint.OnInit(this);
		hint.OnEnter(param);
	}

	public void DoNext()
	{
		m_busy = false;
		m_queue.doNextRequest();
	}
}
