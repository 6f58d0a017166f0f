using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Chat word filter: each word of the word list (the wordFilter config, &lt;words&gt;&lt;word&gt;...&lt;/word&gt;&lt;/words&gt;)
/// is masked with one '*' a character. The caller needs a string back, never null.
/// </summary>
public static class WordFilter
{
	private static readonly List<string> s_words = new List<string>();

	public static void initialize(XmlDocument doc)
	{
		s_words.Clear();
		foreach (XmlNode node in doc.SelectNodes("/words/word"))
		{
			if (node.InnerText.Length > 0)
			{
				s_words.Add(node.InnerText);
			}
		}
	}

	public static string FilterString(string text)
	{
		if (text == null)
		{
			return string.Empty;
		}
		foreach (string word in s_words)
		{
			text = text.Replace(word, new string('*', word.Length));
		}
		return text;
	}
}
