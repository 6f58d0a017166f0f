// Stand-in for Unity's Application (UnityEngine): paths under the working folder, quitting recorded in PlayerLoop.
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		static bool s_quitPending, s_cancelled;

		public static string dataPath { get { return Path.Combine(Directory.GetCurrentDirectory(), "Assets").Replace('\\', '/'); } }
		public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }

		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

		// As in Unity, the quit happens at the end of the frame, after OnApplicationQuit, unless a script cancels it.
		public static void Quit() { s_quitPending = true; }
		public static void CancelQuit() { s_cancelled = true; }

		internal static void EndFrame()
		{
			if (!s_quitPending)
				return;
			s_quitPending = s_cancelled = false;
			foreach (GameObject go in PlayerLoop.AllObjects)
				if (go.live)
					Messages.Send(go, "OnApplicationQuit", null);
			if (!s_cancelled)
				PlayerLoop.quitRequested = true;
		}

		internal static void Reset() { s_quitPending = s_cancelled = false; }
	}
}
