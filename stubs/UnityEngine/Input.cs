// Stand-in for Unity's Input (UnityEngine): keys and mouse set by the Player stand-in, cleared each frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Return = 13, Escape = 27, Space = 32, Alpha1 = 49,
		Keypad1 = 257, KeypadEnter = 271, UpArrow = 273, DownArrow = 274
	}

	public static class Input
	{
		static HashSet<KeyCode> s_down = new HashSet<KeyCode>(), s_held = new HashSet<KeyCode>(), s_up = new HashSet<KeyCode>();
		static HashSet<KeyCode> s_tapped = new HashSet<KeyCode>();
		static bool[] s_mouseDown = new bool[3], s_mouseHeld = new bool[3], s_mouseUp = new bool[3];

		public static Vector3 mousePosition { get; private set; }

		public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }
		public static bool GetKey(KeyCode key) { return s_held.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_up.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return s_mouseDown[button]; }
		public static bool GetMouseButton(int button) { return s_mouseHeld[button]; }
		public static bool GetMouseButtonUp(int button) { return s_mouseUp[button]; }
		public static bool anyKey { get { return s_held.Count > 0 || s_mouseHeld[0] || s_mouseHeld[1] || s_mouseHeld[2]; } }

		// Stand-in only: the key goes down in the next frame and up in the one after.
		public static void SimulateKeyDown(KeyCode key)
		{
			s_down.Add(key);
			s_held.Add(key);
			s_tapped.Add(key);
		}

		// Stand-in only: moves the pointer; down true/false presses or releases the left button.
		public static void SimulateMouse(float x, float y, bool? down)
		{
			mousePosition = new Vector3(x, y, 0f);
			if (down == true && !s_mouseHeld[0])
				s_mouseDown[0] = s_mouseHeld[0] = true;
			else if (down == false && s_mouseHeld[0])
			{
				s_mouseHeld[0] = false;
				s_mouseUp[0] = true;
			}
		}

		internal static void EndFrame()
		{
			s_down.Clear();
			s_up.Clear();
			foreach (KeyCode k in s_tapped)
			{
				s_held.Remove(k);
				s_up.Add(k);
			}
			s_tapped.Clear();
			for (int i = 0; i < 3; i++)
				s_mouseDown[i] = s_mouseUp[i] = false;
		}

		internal static void Reset()
		{
			EndFrame();
			s_up.Clear();
			s_held.Clear();
			s_mouseHeld = new bool[3];
			mousePosition = Vector3.zero;
		}
	}
}
