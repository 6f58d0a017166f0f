using System.Collections.Generic;
using UnityEngine;

// The marquee of the host's notices: they wait in turn, and each crosses the top panel once from right to left.
// GUIManagerImpl_mono pumps it every frame.
public class NoticeManager
{
	public static readonly NoticeManager instance = new NoticeManager();

	private const float SPEED = 80f;
	private const float HALF_WIDTH = 512f;
	private const int FONT_SIZE = 16;

	private readonly Queue<string> m_waiting = new Queue<string>();
	private UILabel m_label;
	private float m_endX;

	public void addNotice(string text)
	{
		if (!string.IsNullOrEmpty(text))
		{
			m_waiting.Enqueue(text);
		}
	}

	public void Update()
	{
		if (m_label == null)
		{
			if (m_waiting.Count > 0 && NGUIPanelObjects.s_topPanel != null)
			{
				startNext(m_waiting.Dequeue());
			}
			return;
		}
		Vector3 pos = m_label.transform.localPosition;
		pos.x -= SPEED * Time.deltaTime;
		if (pos.x < m_endX)
		{
			Object.Destroy(m_label.gameObject);
			m_label = null;
			return;
		}
		m_label.transform.localPosition = pos;
	}

	// The label starts past the right edge and ends once its last character is past the left one.
	private void startNext(string text)
	{
		m_label = NGUIComponentFactory.createLabel(NGUIPanelObjects.s_topPanel, "notice", GlobalFont.font, new Vector3(HALF_WIDTH, -20f, -1f),
			0, UIWidget.Pivot.Left, FONT_SIZE, 0xFFFFFF00, UILabel.Effect.Outline, 0xff484848, false).GetComponent<UILabel>();
		m_label.text = text;
		float width = GlobalFont.font != null ? GlobalFont.font.CalculatePrintedSize(text, true, UIFont.SymbolStyle.None).x : text.Length;
		m_endX = -HALF_WIDTH - width * FONT_SIZE;
	}
}
