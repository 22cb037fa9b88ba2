// Stand-in for the UIToolkit plug-in's Easing, written from the game's calls: the easing curves the
// game passes to the animations, each taking and giving a fraction 0..1 (0 at the start, 1 at the end).
using System;

public static class Easing
{
	public static class Linear
	{
		public static float easeIn(float t)
		{
			return t;
		}
	}

	public static class Quartic
	{
		public static float easeInOut(float t)
		{
			if (t < 0.5f) return 8f * t * t * t * t;
			float u = 1f - t;
			return 1f - 8f * u * u * u * u;
		}
	}

	public static class Sinusoidal
	{
		public static float easeIn(float t)
		{
			return 1f - (float)Math.Cos(t * Math.PI * 0.5);
		}

		public static float easeOut(float t)
		{
			return (float)Math.Sin(t * Math.PI * 0.5);
		}
	}

	public static class Circular
	{
		public static float easeOut(float t)
		{
			float u = t - 1f;
			return (float)Math.Sqrt(Math.Max(0f, 1f - u * u));
		}
	}

	public static class Bounce
	{
		// Falls to the end and bounces three times, each lower.
		public static float easeOut(float t)
		{
			if (t < 1f / 2.75f) return 7.5625f * t * t;
			if (t < 2f / 2.75f)
			{
				t -= 1.5f / 2.75f;
				return 7.5625f * t * t + 0.75f;
			}
			if (t < 2.5f / 2.75f)
			{
				t -= 2.25f / 2.75f;
				return 7.5625f * t * t + 0.9375f;
			}
			t -= 2.625f / 2.75f;
			return 7.5625f * t * t + 0.984375f;
		}
	}
}
