// Stands in for the Unity engine's Random: seedable; the float Range includes its maximum, the int Range excludes it.
namespace UnityEngine
{
	public sealed class Random
	{
		static System.Random rng = new System.Random(0);
		static int m_seed;

		public static int seed
		{
			get { return m_seed; }
			set { m_seed = value; rng = new System.Random(value); }
		}

		// [0, 1] with both ends included
		public static float value { get { return (float)rng.Next(0, 16777217) / 16777216f; } }

		public static float Range(float min, float max) { return min + (max - min) * value; }

		public static int Range(int min, int max)
		{
			if (max <= min) return min;
			return min + rng.Next(max - min);
		}
	}
}
