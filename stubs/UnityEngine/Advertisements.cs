// Stand-in for the ad service (UnityEngine.Advertisements): nothing is shown. Initialize makes it
// initialized; IsReady is true once initialized unless a test sets ready to false; Show prints the
// placement and hands ShowResult.Finished to the callback a few frames later, never inside Show.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isInitialized;
		/// <summary>Only a test sets this false, to play a round with no ad ready.</summary>
		public static bool ready = true;
		internal static void reset() { isInitialized = false; ready = true; }
		public static void Initialize(string gameId, bool testMode) => isInitialized = true;
		public static bool IsReady(string placementId) => isInitialized && ready;
		public static void Show(string placementId, ShowOptions options)
		{
			Console.WriteLine("ad " + placementId);
			Engine.after(5, () => options.resultCallback?.Invoke(ShowResult.Finished));
		}
	}
}
