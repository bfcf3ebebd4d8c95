// Stand-in of the Unity engine: UnityEngine.Random. Only what the game's scripts call.
namespace UnityEngine
{
	public sealed partial class Random
	{
		static System.Random s_Random = new System.Random();

		// In [0, 1], both ends included.
		public static float value { get { return s_Random.Next(0, 16777217) / 16777216f; } }

		public static float Range(float min, float max) { return min + (max - min) * value; }

		// max is excluded; when max < min the value lies in (max, min].
		public static int Range(int min, int max) {
			if (min < max) return (int)(min + s_Random.NextInt64((long)max - min));
			if (min > max) return (int)(min - s_Random.NextInt64((long)min - max));
			return min;
		}
	}
}
