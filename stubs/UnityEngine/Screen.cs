// Stands in for Unity's Screen and SystemInfo: a fixed 1280x720 screen and a plain device description.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static float dpi { get { return 96f; } }
		public static int sleepTimeout { get; set; }
		public static bool fullScreen { get; set; }
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		/// <summary>
		/// Does nothing in this stub, so width and height stay 1280 and 720; Unity's SetResolution
		/// changes the screen resolution.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen) { }
	}

	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }
	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

	public static class SystemInfo
	{
		public static string deviceModel { get { return "PC"; } }
		public static string deviceName { get { return System.Environment.MachineName; } }
		public static string operatingSystem { get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; } }
		public static string deviceUniqueIdentifier { get { return "stand-in-device"; } }
		public static int systemMemorySize { get { return 4096; } }
	}
}
