// Stand-in of the Unity engine: Time (the host's frame clock, scaled by timeScale). Only what the game's scripts call.
namespace UnityEngine
{
	public sealed partial class Time
	{
		internal static float unscaled;

		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; internal set; }

		public static float realtimeSinceStartup
		{
			get { return unscaled; }
		}

		internal static void Advance(float frameTime)
		{
			unscaled += frameTime;
			deltaTime = frameTime * timeScale;
			time += deltaTime;
			frameCount++;
		}

		internal static void Reset()
		{
			unscaled = 0f;
			time = 0f;
			deltaTime = 0f;
			timeScale = 1f;
			frameCount = 0;
		}
	}
}
