// Stand-in for Unity's Mathf: the float helpers the game uses, and a smooth deterministic
// 2D gradient noise for PerlinNoise.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;
		public const float Deg2Rad = (float)(Math.PI / 180.0);
		public const float Rad2Deg = (float)(180.0 / Math.PI);

		public static float Abs(float f) { return Math.Abs(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }

		public static float Clamp(float value, float min, float max)
		{
			if (value < min) return min;
			if (value > max) return max;
			return value;
		}

		public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }

		// t is clamped to 0..1.
		public static float Lerp(float from, float to, float t) { return from + (to - from) * Clamp01(t); }

		// Gradient noise on a unit grid: the same (x, y) always gives the same value in 0..1,
		// and it changes smoothly with x and y.
		public static float PerlinNoise(float x, float y)
		{
			double fx = Math.Floor(x), fy = Math.Floor(y);
			int ix = (int)((long)fx & 255), iy = (int)((long)fy & 255);
			double dx = x - fx, dy = y - fy;
			double u = Fade(dx), v = Fade(dy);
			double n00 = Gradient(Hash(ix, iy), dx, dy);
			double n10 = Gradient(Hash(ix + 1, iy), dx - 1, dy);
			double n01 = Gradient(Hash(ix, iy + 1), dx, dy - 1);
			double n11 = Gradient(Hash(ix + 1, iy + 1), dx - 1, dy - 1);
			double nx0 = n00 + (n10 - n00) * u;
			double nx1 = n01 + (n11 - n01) * u;
			double n = nx0 + (nx1 - nx0) * v;
			return Clamp01((float)(n * 0.5 + 0.5));
		}

		static readonly int[] permutation = MakePermutation();

		static int[] MakePermutation()
		{
			int[] p = new int[512];
			for (int i = 0; i < 256; i++) p[i] = i;
			uint state = 2463534242u;
			for (int i = 255; i > 0; i--)
			{
				state ^= state << 13;
				state ^= state >> 17;
				state ^= state << 5;
				int j = (int)(state % (uint)(i + 1));
				int t = p[i];
				p[i] = p[j];
				p[j] = t;
			}
			for (int i = 0; i < 256; i++) p[256 + i] = p[i];
			return p;
		}

		static int Hash(int x, int y) { return permutation[permutation[x & 255] + (y & 255)]; }

		static double Fade(double t) { return t * t * t * (t * (t * 6 - 15) + 10); }

		// One of eight unit-ish directions, dotted with the offset from the grid corner.
		static double Gradient(int hash, double x, double y)
		{
			switch (hash & 7)
			{
				case 0: return x + y;
				case 1: return -x + y;
				case 2: return x - y;
				case 3: return -x - y;
				case 4: return x;
				case 5: return -x;
				case 6: return y;
				default: return -y;
			}
		}
	}
}
