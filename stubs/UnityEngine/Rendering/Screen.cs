// Stand-in for Unity 5 (engine): Screen, ScreenOrientation, SleepTimeout, called members only.
// A portrait phone screen of 720x1280; a landscape orientation swaps the two.
using System;

namespace UnityEngine
{
	public enum ScreenOrientation
	{
		Unknown = 0,
		Portrait = 1,
		PortraitUpsideDown = 2,
		LandscapeLeft = 3,
		Landscape = 3,
		LandscapeRight = 4,
		AutoRotation = 5
	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		private const int SHORT_SIDE = 720;
		private const int LONG_SIDE = 1280;

		private static ScreenOrientation s_Requested = ScreenOrientation.Portrait;
		private static ScreenOrientation s_Current = ScreenOrientation.Portrait;
		private static int s_nSleepTimeout = SleepTimeout.SystemSetting;

		private static bool IsLandscape
		{
			get { return s_Current == ScreenOrientation.LandscapeLeft || s_Current == ScreenOrientation.LandscapeRight; }
		}

		public static int width
		{
			get { return IsLandscape ? LONG_SIDE : SHORT_SIDE; }
		}

		public static int height
		{
			get { return IsLandscape ? SHORT_SIDE : LONG_SIDE; }
		}

		// Auto rotation keeps the screen as it is (the device here does not turn).
		public static ScreenOrientation orientation
		{
			get { return s_Requested == ScreenOrientation.AutoRotation ? s_Current : s_Requested; }
			set
			{
				s_Requested = value;
				if (value != ScreenOrientation.AutoRotation && value != ScreenOrientation.Unknown)
					s_Current = value;
			}
		}

		public static int sleepTimeout
		{
			get { return s_nSleepTimeout; }
			set { s_nSleepTimeout = value; }
		}
	}
}
