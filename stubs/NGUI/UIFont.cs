// Stand-in for the NGUI UI plug-in's UIFont (NGUI 2.x), a font of a given pixel size; printed sizes are a plain per-character estimate.
using System;
using System.Text;
using UnityEngine;

public class UIFont : MonoBehaviour
{
	public enum SymbolStyle { None, Uncolored, Colored }

	// Pixel height of a line; 12 is the size the game's labels use.
	public int size = 12;

	// Width of one character in font-size units: wide (CJK) glyphs are square, the rest half as wide.
	public static float CharWidth(char c) { return c >= 0x2E80 ? 1f : 0.5f; }

	// Removes NGUI colour codes: [RRGGBB] and [-].
	public static string StripEncoding(string text)
	{
		if (string.IsNullOrEmpty(text) || text.IndexOf('[') < 0)
			return text;
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < text.Length; ++i)
		{
			if (text[i] == '[')
			{
				if (i + 2 < text.Length && text[i + 1] == '-' && text[i + 2] == ']') { i += 2; continue; }
				if (i + 7 < text.Length && text[i + 7] == ']' && IsHex(text.Substring(i + 1, 6))) { i += 7; continue; }
			}
			sb.Append(text[i]);
		}
		return sb.ToString();
	}

	static bool IsHex(string s)
	{
		foreach (char c in s)
		{
			if (!Uri.IsHexDigit(c))
				return false;
		}
		return true;
	}

	// Size of the printed text in font-size units (x: widest line, y: line count).
	public Vector2 CalculatePrintedSize(string text, bool encoding, SymbolStyle symbolStyle)
	{
		if (string.IsNullOrEmpty(text))
			return Vector2.zero;
		if (encoding)
			text = StripEncoding(text);
		float maxX = 0f, x = 0f;
		int lines = 1;
		foreach (char c in text)
		{
			if (c == '\n') { ++lines; x = 0f; continue; }
			x += CharWidth(c);
			if (x > maxX) maxX = x;
		}
		return new Vector2(maxX, lines);
	}

	// Breaks text into lines no wider than lineWidth (font-size units), at most maxLines (0: any).
	public string WrapText(string text, float lineWidth, bool multiLine, int maxLines)
	{
		if (string.IsNullOrEmpty(text))
			return text;
		StringBuilder sb = new StringBuilder();
		float x = 0f;
		int lines = 1;
		foreach (char c in text)
		{
			float w = c == '\n' ? 0f : CharWidth(c);
			bool brk = c == '\n' || (lineWidth > 0f && x + w > lineWidth && x > 0f);
			if (brk)
			{
				if (!multiLine || (maxLines > 0 && lines >= maxLines))
				{
					if (c == '\n') break;
					continue;
				}
				sb.Append('\n');
				++lines;
				x = 0f;
				if (c == '\n') continue;
			}
			sb.Append(c);
			x += w;
		}
		return sb.ToString();
	}
}
