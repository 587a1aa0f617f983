// Stand-ins for the ad and sharing services that the game calls: Unity Ads (UnityEngine.Advertisements),
// StartApp's back-button ads, SocialNetworks' share and the game's AdsManager plug-in. No ad is ever shown
// here: each call prints what would show, Unity Ads is never ready and StartApp takes no back press.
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
		public static bool IsReady () => false;

		public static void Show (string zoneId, ShowOptions options)
		{
			Console.WriteLine ("Ad: no video for " + zoneId);
			options?.resultCallback?.Invoke (ShowResult.Failed);
		}
	}
}

namespace StartApp
{
	public static class StartAppWrapper
	{
		public static void loadAd () { }
		// No exit ad here: the back press is left to the game.
		public static bool onBackPressed (string gameObjectName) => false;
	}
}

public static class SocialNetworks
{
	public static void ShareURL (string title, string url) => Console.WriteLine ("Share: " + title + " " + url);
}

public class AdsManager
{
	public static readonly AdsManager Instance = new AdsManager ();

	public void ShowInterstitial () => Console.WriteLine ("Ad: interstitial");
	public void ShowBannerAtBottom () => Console.WriteLine ("Ad: banner at the bottom");
	public void HideBanner () => Console.WriteLine ("Ad: banner hidden");
	public void ShowUnityAdd () => Console.WriteLine ("Ad: Unity video");
	public void ShowHeyzappadd () => Console.WriteLine ("Ad: Heyzap");
}
