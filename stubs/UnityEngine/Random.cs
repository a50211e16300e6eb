// Stands in for the Unity engine's Random.
namespace UnityEngine
{
	public static class Random
	{
		private static readonly System.Random rng = new System.Random();

		// max is exclusive; when max < min the result lies in (max, min]; equal bounds give min.
		public static int Range(int min, int max)
		{
			if (min < max)
			{
				return rng.Next(min, max);
			}
			if (min > max)
			{
				return min - rng.Next(0, min - max);
			}
			return min;
		}

		// Both bounds inclusive.
		public static float Range(float min, float max)
		{
			float t = (float)(rng.Next() / (double)(int.MaxValue - 1));
			return min + (max - min) * t;
		}
	}
}
