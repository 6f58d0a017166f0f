/*
 * Builds a clipped, scrolling text area. Awake adds a hard-clipping UIPanel, a UIAnchor tied to
 * the parent's panel, and a top-left label. Start sizes the clip range and puts the label at the
 * panel's top-left corner. append keeps at most 50 lines in a StringBuilder, mirrored by a linked
 * list of the lines so the oldest can be cut from the front by length. After each append the
 * overflow height is measured, the label is moved up to show the newest line, and the optional
 * scroll bar is resized. Moving the bar slides the label between the oldest and newest text.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class ChatAreaPanel : MonoBehaviour
{
	[HideInInspector][SerializeField]private int m_panelWidth;
	[HideInInspector][SerializeField]private int m_panelHeight;
	[SerializeField][HideInInspector] private Vector2 m_relativeOffset;
	[HideInInspector] [SerializeField] private UIFont m_font;
	[SerializeField][HideInInspector] private UIScrollBar m_scrollBar;
	
	private UILabel		m_uiLabel;
	private UIPanel		m_uiPanel;
	private UIAnchor	m_uiAnchor;
	/// <summary>
	/// Holds each appended line in order, so the first line's length is known when trimming the
	/// front of m_buffer; kept in step with m_buffer and m_AppendTimes.
	/// </summary>
	private LinkedList<string> m_appendedStrings;
	private StringBuilder m_buffer;
	private int m_AppendTimes;
	/// <summary>
	/// How many pixels the label is taller than the panel, or 0 when it fits. This value drives
	/// both the label offset and the scroll bar.
	/// </summary>
	private float m_exceedHeight;
	
	/// <summary>
	/// The line cap. Together with wordsPerSentence it sets the StringBuilder's initial capacity to
	/// 50 * 100 = 5000 characters.
	/// </summary>
	private readonly int maxAppendTimes = 50;
	private readonly int wordsPerSentence = 100; 
	
	public int panelWidth
	{
		get { return m_panelWidth;}
		set { m_panelWidth = value; }
	}
	public int panelHeight
	{
		get { return m_panelHeight;}
		set { m_panelHeight = value; }
	}
	
	public Vector2 relativeOffset
	{
		get{ return m_relativeOffset;}
		set{ m_relativeOffset = value;}
	}
	
	public UIFont font
	{
		get{ return m_font;}
		set
		{
			m_font = value;
			// Writes to m_uiLabel directly, so this must not be used before Awake has created the
			// label.
			m_uiLabel.font = m_font;
		}
	}
	
	[ExecuteInEditMode]
	public UIScrollBar scrollBar 
	{
		get { return m_scrollBar; }
		set
		{
			if (m_scrollBar != value)
			{
				// Unsubscribes from the old bar before swapping, so the old bar no longer moves
				// this label.
				if (m_scrollBar != null) m_scrollBar.onChange -= scrollBarChanged;
				m_scrollBar = value;
				if (m_scrollBar != null) m_scrollBar.onChange += scrollBarChanged;
				ajustScrollbar();
			}
		}
	}

	void Awake()
	{
		m_AppendTimes = 0;
		m_exceedHeight = 0f;
		m_buffer = new StringBuilder(maxAppendTimes * wordsPerSentence);
		m_appendedStrings = new LinkedList<string>();
		
		m_uiPanel = gameObject.AddComponent<UIPanel>();
		m_uiPanel.clipping = UIDrawCall.Clipping.HardClip;
		
		m_uiAnchor = gameObject.AddComponent<UIAnchor>();
		// Awake needs the object to have a parent transform, since the anchor's container is read
		// from it.
		m_uiAnchor.panelContainer = gameObject.transform.parent.GetComponent<UIPanel>();
		
		// label created here, but is not attached to UIPanel object until UPanel.AddWidget called
		m_uiLabel = NGUIComponentFactory.createLabel(gameObject,"lbChatArea",
		                   font, Vector3.zero,0 , UIWidget.Pivot.TopLeft, 24,
		                   4294967040u,UILabel.Effect.None, 4282927176u,
		                   true).GetComponent<UILabel>();
	}
	void Start()
	{
		// The clip rectangle is centred on the panel origin and spans the full width and height.
		m_uiPanel.clipRange = new Vector4(0,0, panelWidth, panelHeight );
		m_uiAnchor.relativeOffset = relativeOffset;
		m_uiLabel.pivot = UIWidget.Pivot.TopLeft;
		m_uiLabel.lineWidth = panelWidth;
		// For a 400x300 panel the label's top-left lands at (-200, 150), the top-left corner of
		// the clip area.
		m_uiLabel.transform.localPosition = new Vector3(Mathf.CeilToInt(-panelWidth * 0.5f), Mathf.FloorToInt(panelHeight * 0.5f), -2f);
	}
	
	public void append(string text)
	{
		// At the cap, the oldest line and its trailing newline (Length + 1 characters) are removed
		// first, so the count stays at 50.
		if( m_AppendTimes >= maxAppendTimes )
		{
			m_AppendTimes--;
			int strLen = m_appendedStrings.First.Value.Length;
			m_buffer.Remove(0, strLen+1);
			m_appendedStrings.RemoveFirst();
		}
		m_AppendTimes++;
		m_appendedStrings.AddLast(text);
		m_buffer.Append(text).Append("\n");
		
		m_uiLabel.text = m_buffer.ToString();
		// relativeSize.y is in font-size units. For example, 10 lines at size 24 give 240 pixels;
		// with a 200-pixel panel the overflow is 40.
		float labelHeight = m_uiLabel.relativeSize.y * m_uiLabel.font.size;
		
		m_exceedHeight = labelHeight - panelHeight;
		if( m_exceedHeight > 0 )
		{
			// Shifts the top-pivoted label up by the overflow, so the newest line stays at the
			// visible bottom.
			m_uiLabel.transform.localPosition = new Vector3(Mathf.CeilToInt(-panelWidth * 0.5f), Mathf.FloorToInt(panelHeight * 0.5f + m_exceedHeight) , -2f);
		}
		else
		{
			m_exceedHeight = 0;
		}
		ajustScrollbar();
	}
	
	void scrollBarChanged(UIScrollBar bar)
	{
		// There is nothing to scroll when the text fits. With an overflow of 40 on a 200-pixel
		// panel, scrollValue 0.5 puts y at 100 + 20 = 120; 0 shows the oldest lines and 1 the
		// newest.
		if( m_exceedHeight <= 0 ) return;
		m_uiLabel.transform.localPosition = new Vector3(Mathf.CeilToInt(-panelWidth * 0.5f),
			Mathf.FloorToInt(panelHeight * 0.5f + m_exceedHeight * scrollBar.scrollValue),
			-2f);
	}
	
	void ajustScrollbar()
	{
		if (scrollBar == null) return;
		if(m_exceedHeight > 0)
		{
			scrollBar.foreground.alpha = 1;
			// The bar size is the visible fraction: an overflow of 40 on a 200-pixel panel gives
			// 0.8. Large overflows are floored at 0.1, and the bar jumps to the end showing the
			// newest text.
			scrollBar.barSize = 1f - (m_exceedHeight/panelHeight);
			if( scrollBar.barSize < 0.1 )
			{
				scrollBar.barSize = 0.1f;
			}
			scrollBar.scrollValue = 1;
		}
		else
		{
			// When everything fits, the bar's foreground is hidden instead of resized.
			scrollBar.foreground.alpha = 0;
		}
	}
}
