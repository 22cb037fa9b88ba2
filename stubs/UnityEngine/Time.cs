// Stand-in for Unity's Time and Screen: 1/30 s frames scaled by timeScale, 0.02 s fixed steps,
// and a 1024x768 screen the host may resize.
namespace UnityEngine
{
	public static class Time
	{
		public const float FrameLength = 1f / 30f;
		static float scale = 1f;
		internal static bool inFixed;
		internal static float fixedTime;
		static float timeField, realTime;

		public static float timeScale
		{
			get { return scale; }
			set { scale = value < 0 ? 0 : value; }
		}

		public static float deltaTime { get { return inFixed ? fixedDeltaTime : FrameLength * scale; } }
		public static float unscaledDeltaTime { get { return FrameLength; } }
		public static float fixedDeltaTime { get; set; }
		public static float time { get { return inFixed ? fixedTime : timeField; } }
		/// <summary>
		/// This adds FrameLength each frame and ignores timeScale, where Unity reads the real clock
		/// instead.
		/// </summary>
		public static float realtimeSinceStartup { get { return realTime; } }
		public static int frameCount { get; private set; }

		static Time() { fixedDeltaTime = 0.02f; }

		internal static void BeginFrame()
		{
			frameCount++;
			timeField += FrameLength * scale;
			realTime += FrameLength;
		}
	}

	public static class Screen
	{
		static int widthField = 1024, heightField = 768;

		public static int width { get { return widthField; } }
		public static int height { get { return heightField; } }
		/// <summary>
		/// The value is only stored; Unity would also hide or lock the cursor.
		/// </summary>
		public static bool showCursor { get; set; }
		public static bool lockCursor { get; set; }
		public static int sleepTimeout { get; set; }

		internal static void SetSize(int w, int h)
		{
			widthField = w;
			heightField = h;
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}
}
