// Stands in for Unity's Time: a frame clock of 30 frames a second, advanced by the player loop.
namespace UnityEngine
{
	public static class Time
	{
		const float frameTime = 1f / 30f;
		static double clock, scaled;

		public static float timeScale { get; set; } = 1f;
		public static float deltaTime { get { return frameTime * timeScale; } }
		public static float fixedDeltaTime { get; set; } = frameTime;
		public static float time { get { return (float)scaled; } }
		public static float realtimeSinceStartup { get { return (float)clock; } }
		public static int frameCount { get; private set; }

		internal static void BeginFrame()
		{
			if (frameCount > 0) { clock += 1.0 / 30.0; scaled += timeScale / 30.0; }
			frameCount++;
		}
	}
}
