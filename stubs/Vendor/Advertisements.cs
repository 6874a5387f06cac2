// Stand-in for the Unity Ads plug-in (UnityEngine.Advertisements): test-mode ads, always supported,
// ready once initialized; a shown ad is logged and reports Finished to its callback.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isSupported { get { return true; } }
		public static bool isInitialized { get; private set; }

		public static void Initialize(string gameId, bool testMode)
		{
			isInitialized = true;
			Debug.Log("Ads: initialized, game id " + gameId + (testMode ? ", test mode" : ""));
		}

		public static bool IsReady()
		{
			return isInitialized;
		}

		public static void Show(string zoneId, ShowOptions options)
		{
			Debug.Log("Ads: test ad shown (zone " + (string.IsNullOrEmpty(zoneId) ? "default" : zoneId) + "), Finished");
			if (options != null && options.resultCallback != null)
			{
				options.resultCallback(ShowResult.Finished);
			}
		}
	}
}
