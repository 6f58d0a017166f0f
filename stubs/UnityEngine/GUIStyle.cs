// Stand-in for Unity's GUIStyle, GUIStyleState, GUIContent and the text enums (UnityEngine), for running the game's scripts outside the engine.
namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public enum TextClipping { Overflow, Clip }

	public class GUIContent
	{
		public string text;
		public GUIContent(string text) { this.text = text; }
	}

	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public TextClipping clipping;
		public bool wordWrap;
		public GUIStyleState normal = new GUIStyleState();

		public GUIStyle() { }
		public GUIStyle(GUIStyle other)
		{
			if (other == null)
				return;
			font = other.font;
			fontSize = other.fontSize;
			fontStyle = other.fontStyle;
			alignment = other.alignment;
			clipping = other.clipping;
			wordWrap = other.wordWrap;
			normal = new GUIStyleState { textColor = other.normal.textColor };
		}

		// The stand-in's font metrics: a character is 0.55 of the font size wide, a line 1.25 of it high (size 0: 13).
		public float CalcHeight(GUIContent content, float width)
		{
			float size = fontSize > 0 ? fontSize : 13f;
			int perLine = System.Math.Max(1, (int)(width / (size * 0.55f)));
			int lines = 0;
			foreach (string line in (content.text ?? "").Split('\n'))
				lines += wordWrap ? System.Math.Max(1, (line.Length + perLine - 1) / perLine) : 1;
			return lines * size * 1.25f;
		}
	}
}
