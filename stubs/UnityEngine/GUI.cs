// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUILayoutOption, GL) (UnityEngine), for running the game's scripts outside the engine.
// Nothing is drawn: the text of labels, buttons, fields and windows is recorded for the screen dump, and typed
// `gui <text>` / `type <text>` lines (PressNextFrame / TypeIntoLastField) press buttons and fill fields; a `gui <text>` naming a
// text field's current text focuses it (as a click does), and `type` then fills that field rather than the one drawn last.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		public delegate void WindowFunction(int id);

		// What the OnGUI calls of the last frame drew, in order (stand-in only).
		public static readonly List<string> drawnThisFrame = new List<string>();
		static string s_pendingPress, s_press, s_pendingText, s_typed;
		static int s_fields, s_pendingField = -1, s_typedField = -1, s_focusedField = -1;

		static GUI()
		{
			PlayerLoop.BeforeGUI += BeginFrame;
			PlayerLoop.ResetStatics += Reset;
		}

		static void Reset()
		{
			drawnThisFrame.Clear();
			GL.s_vertices = 0;
			s_pendingPress = s_press = s_pendingText = s_typed = null;
			s_fields = 0;
			s_pendingField = s_typedField = s_focusedField = -1;
		}

		// Raised by the player loop before each frame's OnGUI calls: clears the record, arms the pending press and text.
		static void BeginFrame()
		{
			drawnThisFrame.Clear();
			GL.s_vertices = 0;
			s_press = s_pendingPress;
			s_pendingPress = null;
			s_typed = s_pendingText;
			s_typedField = s_pendingField;
			s_pendingText = null;
			s_pendingField = -1;
			s_fields = 0;
		}

		// Buttons with this text return true in the next frame (stand-in only).
		public static void PressNextFrame(string text) { s_pendingPress = text; }

		// The text field drawn last in the previous frame returns this text in the next frame (stand-in only).
		public static void TypeIntoLastField(string text)
		{
			s_pendingField = s_focusedField >= 0 ? s_focusedField : s_fields - 1;
			s_pendingText = text;
		}

		internal static void Draw(string text) { drawnThisFrame.Add(text ?? ""); }
		internal static bool Pressed(string text)
		{
			Draw(text);
			return s_press != null && s_press == text;
		}
		internal static string Field(string text)
		{
			if (s_press != null && s_press == text)
				s_focusedField = s_fields;
			if (s_fields++ == s_typedField)
				text = s_typed;
			Draw(text);
			return text;
		}

		public static void Label(Rect position, string text) { Draw(text); }
		public static void Label(Rect position, string text, GUIStyle style) { Draw(text); }
		public static bool Button(Rect position, string text) { return Pressed(text); }
		public static string TextField(Rect position, string text) { return Field(text); }
		public static string TextArea(Rect position, string text, GUIStyle style) { return Field(text); }

		public static int Toolbar(Rect position, int selected, string[] texts)
		{
			for (int i = 0; i < texts.Length; i++)
				if (Pressed(texts[i]))
					selected = i;
			return selected;
		}

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			Draw(text);
			func(id);
			return clientRect;
		}
		public static void DragWindow() { }
		public static void BeginGroup(Rect position) { }
		public static void EndGroup() { }
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
		{
			return scrollPosition;
		}
		public static void EndScrollView() { }
	}

	public sealed class GUILayoutOption
	{
		internal GUILayoutOption() { }
	}

	public static class GUILayout
	{
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void Label(string text, params GUILayoutOption[] options) { GUI.Draw(text); }
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Pressed(text); }
		public static string TextField(string text, params GUILayoutOption[] options) { return GUI.Field(text); }
		public static GUILayoutOption MaxWidth(float maxWidth) { return new GUILayoutOption(); }
	}

	// Low-level drawing: nothing is drawn in the stand-in; the lines of a frame are counted for the screen dump.
	public static class GL
	{
		public const int LINES = 1;
		internal static int s_vertices;

		// The lines drawn in the last frame (stand-in only).
		public static int linesThisFrame { get { return s_vertices / 2; } }
		public static void LoadOrtho() { }
		public static void Begin(int mode) { }
		public static void End() { }
		public static void Color(Color c) { }
		public static void Vertex(Vector3 v) { s_vertices++; }
		public static void Vertex3(float x, float y, float z) { s_vertices++; }
	}
}
