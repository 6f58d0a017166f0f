// Stand-in for Unity's Time (UnityEngine): simulated time, each frame a fixed step, so a run is repeatable.
namespace UnityEngine
{
	public static class Time
	{
		public const float step = 1f / 30f;

		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance()
		{
			frameCount++;
			deltaTime = step;
			time = frameCount * step;
			realtimeSinceStartup = time;
		}

		internal static void Reset()
		{
			frameCount = 0;
			time = deltaTime = realtimeSinceStartup = 0f;
		}
	}
}
