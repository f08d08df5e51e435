// Stand-in for the Unity engine: Time, counted by the player loop in frames of 1/targetFrameRate seconds.
using System.Diagnostics;

namespace UnityEngine
{
	public static partial class Time
	{
		static readonly Stopwatch clock = Stopwatch.StartNew();
		internal static float levelLoaded;

		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }
		public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
		public static float timeSinceLevelLoad { get { return time - levelLoaded; } }

		internal static void Advance()
		{
			// Each frame counts a fixed 1/targetFrameRate seconds, or 1/30 when that is unset, not
			// the measured frame time Unity uses.
			unscaledDeltaTime = Application.targetFrameRate > 0 ? 1f / Application.targetFrameRate : 1f / 30f;
			deltaTime = unscaledDeltaTime * timeScale;
			unscaledTime += unscaledDeltaTime;
			time += deltaTime;
			frameCount++;
		}
	}
}
