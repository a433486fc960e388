// Stand-in for UnityEngine.Random (Unity engine, not available here).

namespace UnityEngine
{
	public static class Random
	{
		static System.Random generator = new System.Random();

		internal static void InitState(int seed)
		{
			generator = new System.Random(seed);
		}

		// Both ends included.
		public static float Range(float min, float max)
		{
			float t = (float)(generator.Next() / (double)(int.MaxValue - 1));
			return min + (max - min) * t;
		}

		// max excluded.
		public static int Range(int min, int max)
		{
			return max <= min ? min : generator.Next(min, max);
		}
	}
}
