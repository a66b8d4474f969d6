// Stand-in for Unity's Screen, SleepTimeout and QualitySettings (UnityEngine): sizes set by UnityHost.SetScreen.
namespace UnityEngine
{
	public static class Screen
	{
		/// <summary>
		/// These fixed starting sizes stand in for the display; Unity reads width, height and dpi
		/// from the actual screen.
		/// </summary>
		static Screen() { width = 1080; height = 1920; dpi = 320f; sleepTimeout = SleepTimeout.SystemSetting; }

		public static int width { get; internal set; }
		public static int height { get; internal set; }
		public static float dpi { get; internal set; }
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; }
	}
}
