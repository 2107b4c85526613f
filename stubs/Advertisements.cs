// Stand-in for the Unity Ads service: a video is "shown" by printing it, and it finishes once the service was
// initialised, else it fails.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Finished, Skipped, Failed }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool allowPrecache;
		public static bool isInitialized { get; internal set; }

		public static void Initialize(string appId, bool testMode) { isInitialized = true; }

		public static void Show(string zoneId, ShowOptions options)
		{
			ShowResult result = isInitialized ? ShowResult.Finished : ShowResult.Failed;
			Console.WriteLine("[ads] video " + result);
			options.resultCallback(result);
		}
	}
}
