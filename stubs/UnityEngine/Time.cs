// Stand-in for the engine's Time: scaled and unscaled time advanced by the host's frames
// (deterministic, not the wall clock).
namespace UnityEngine
{
	public static class Time
	{
		internal static double timeValue, realtime;
		internal static float delta, unscaledDelta, fixedAccum;
		internal static bool inFixed;

		public static float deltaTime { get { return inFixed ? fixedDeltaTime : delta; } }
		public static float unscaledDeltaTime { get { return unscaledDelta; } }
		public static float fixedDeltaTime { get; set; }
		public static float timeScale { get; set; }
		/// <summary>
		/// Inside FixedUpdate this stays the frame's time, unlike Unity, which returns fixedTime
		/// there.
		/// </summary>
		public static float time { get { return (float)timeValue; } }
		public static float realtimeSinceStartup { get { return (float)realtime; } }
		public static int frameCount { get { return World.frame; } }

		static Time() { Reset(); }

		internal static void BeginFrame(float frameTime)
		{
			unscaledDelta = frameTime;
			realtime += frameTime;
			delta = frameTime * timeScale;
			timeValue += delta;
		}

		internal static void Reset()
		{
			timeValue = realtime = 0;
			delta = unscaledDelta = fixedAccum = 0f;
			inFixed = false;
			fixedDeltaTime = 0.02f;
			timeScale = 1f;
		}
	}
}
