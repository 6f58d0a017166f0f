// Stand-in for Unity's Debug (UnityEngine): the log goes to standard output (or PlayerLoop.Log).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static void Write(string text) { (PlayerLoop.Log ?? Console.Out).WriteLine(text); }

		public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Write("Warning: " + message); }
		public static void LogError(object message) { Write("Error: " + message); }
		public static void LogException(Exception exception) { Write("Exception: " + exception); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
	}
}
