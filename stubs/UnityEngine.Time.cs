// Stand-in for Unity's Time (UnityEngine): clocks advanced by UnityHost.Step; scaled time, unscaled real time.
using System;

namespace UnityEngine
{
	public static class Time
	{
		internal static double timeD, fixedTimeD, realD;
		internal static bool inFixed;
		static float delta, scale = 1f;

		public static float time { get { return (float)timeD; } }
		/// <summary>Scaled frame time; inside FixedUpdate the fixed step.</summary>
		public static float deltaTime { get { return inFixed ? UnityHost.frameTime : delta; } }
		public static float smoothDeltaTime { get { return delta; } }
		public static float realtimeSinceStartup { get { return (float)realD; } }
		public static int frameCount { get; private set; }
		public static float timeScale
		{
			get { return scale; }
			set { scale = Math.Max(0f, value); }
		}

		internal static void Advance(float frame)
		{
			frameCount++;
			realD += frame;
			delta = frame * scale;
			timeD += delta;
		}

		internal static void Reset()
		{
			timeD = fixedTimeD = realD = 0; delta = 0f; scale = 1f; frameCount = 0; inFixed = false;
		}
	}
}
