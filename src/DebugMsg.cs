using System.Text;

/// <summary>
/// The text log shown by the debug window's log tab.
/// </summary>
public class DebugMsg
{
	private static readonly DebugMsg s_instance = new DebugMsg();
	private readonly StringBuilder m_text = new StringBuilder();

	public static DebugMsg instance
	{
		get { return s_instance; }
	}

	public void appendMessage(string message)
	{
		m_text.Append(message).Append('\n');
	}

	public string getMessage()
	{
		return m_text.ToString();
	}

	public void reset()
	{
		m_text.Length = 0;
	}
}
