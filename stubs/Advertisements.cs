// Stand-in for the Unity Ads plug-in (namespace UnityEngine.Advertisements): ads are ready once
// initialised, and a shown video ends Finished right away; everything a player would see is printed.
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
		static bool initialized;

		public static bool isSupported {
			get { return true; }
		}

		public static void Initialize (string gameId)
		{
			initialized = true;
			Debug.Log ("[Ads] Unity Ads initialised (game id " + gameId + ")");
		}

		public static bool IsReady ()
		{
			return initialized;
		}

		/// <summary>
		/// Plays the video at once: Finished when initialised, Failed otherwise.
		/// </summary>
		public static void Show (ShowOptions options)
		{
			ShowResult result;
			if (initialized) {
				Debug.Log ("[Ads] Video ad shown and watched to the end");
				result = ShowResult.Finished;
			} else {
				Debug.Log ("[Ads] Video ad not shown: Unity Ads not initialised");
				result = ShowResult.Failed;
			}
			if (options != null && options.resultCallback != null) {
				options.resultCallback (result);
			}
		}
	}
}
