// Stand-in for the ad services: the scripts' ad wrapper AdsManager and Unity's
// UnityEngine.Advertisements. Ad services are not rebuilt: nothing is ever shown, and no rewarded
// video is ever ready.
using System;

public static class AdsManager
{
	public static void ShowAdmobInterstitial() { }
	public static void ShowUnityAdmobHeyzAp() { }
	public static void ShowAdmobUnityHeyz() { }
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool IsReady() => false;
		/// <summary>Never reached while IsReady is false; shows nothing.</summary>
		public static void Show(string zoneId, ShowOptions options) { }
	}
}
