// Stand-in for Unity's Random: a xorshift generator with a fixed seed, so each run draws the
// same numbers in the same order.
namespace UnityEngine
{
	public static class Random
	{
		static uint s0 = 123456789u, s1 = 362436069u, s2 = 521288629u, s3 = 88675123u;

		static uint Next()
		{
			uint t = s0 ^ (s0 << 11);
			s0 = s1;
			s1 = s2;
			s2 = s3;
			s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
			return s3;
		}

		// 0..1, both ends included.
		public static float value { get { return (float)(Next() / (double)uint.MaxValue); } }

		// min..max, both ends included.
		public static float Range(float min, float max) { return min + (max - min) * value; }

		// min..max-1; min when max equals min (and max+1..min when max is below min).
		public static int Range(int min, int max)
		{
			if (min == max) return min;
			if (min < max) return (int)(min + (long)(Next() % (uint)((long)max - min)));
			return (int)(min - (long)(Next() % (uint)((long)min - max)));
		}
	}
}
