// Stand-in for Unity's Screen (UnityEngine): a 1024x768 screen that SetResolution changes.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; private set; } = 1024;
		public static int height { get; private set; } = 768;
		public static bool showCursor { get; set; } = true;

		public static void SetResolution(int w, int h, bool full)
		{
			width = w;
			height = h;
		}

		internal static void Reset()
		{
			SetResolution(1024, 768, false);
			showCursor = true;
		}
	}
}
