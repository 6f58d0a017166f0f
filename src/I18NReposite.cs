using System.Collections.Generic;
using System.Xml;

// The game's texts by id, from the i18nAppStrings config: <strings><string id="1">text</string>...</strings>
public class I18NReposite
{
	public static readonly I18NReposite instance = new I18NReposite();

	private readonly Dictionary<uint, string> m_strings = new Dictionary<uint, string>();

	public void init(XmlDocument doc)
	{
		m_strings.Clear();
		if (doc == null)
		{
			return;
		}
		foreach (XmlElement e in doc.GetElementsByTagName("string"))
		{
			m_strings[uint.Parse(e.GetAttribute("id"))] = e.InnerText;
		}
	}

	// Empty for an id that the config lacks.
	public string getResString(uint id)
	{
		string text;
		return m_strings.TryGetValue(id, out text) ? text : string.Empty;
	}
}
