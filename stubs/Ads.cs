// Stand-ins for the ad and store plugins (MoPubAds, LanletraPlugin, RewardedVideoHandler, AGameUtils):
// there is no ad network here; each call prints one line and shows nothing, and no reward is ever granted.
using System;
using UnityEngine;

public enum MoPubAdPosition { TopLeft }

public static class MoPubAds
{
	public static string _bannerAdUnitId = "banner";
	public static string _interstitialOnStartId = "interstitial";

	public static void initBanner(string adUnitId, MoPubAdPosition position) { Console.WriteLine("MoPubAds.initBanner " + adUnitId + " " + position); }
	public static void loadAd(string adUnitId) { Console.WriteLine("MoPubAds.loadAd " + adUnitId); }
	public static void showAd(string adUnitId) { Console.WriteLine("MoPubAds.showAd " + adUnitId); }
}

public class LanletraPlugin
{
	public static LanletraPlugin instance = new LanletraPlugin();

	public void HideBanner() { Console.WriteLine("LanletraPlugin.HideBanner"); }
	public void LoadGPAd() { Console.WriteLine("LanletraPlugin.LoadGPAd"); }
	public void ShowGPAd() { Console.WriteLine("LanletraPlugin.ShowGPAd"); }
}

public enum RewardedVideoType { TimeReward, levelUnlock }

public class RewardedVideoHandler
{
	public static RewardedVideoHandler instance = new RewardedVideoHandler();

	/// <summary>No video can be shown here, so the scene's RewardedVideoScript hears that it failed.</summary>
	public void ShowRewardBasedVideo(RewardedVideoType type)
	{
		Console.WriteLine("RewardedVideoHandler.ShowRewardBasedVideo " + type);
		RewardedVideoScript.instance.RewardedVideoFailedToShow();
	}
}

public static class AGameUtils
{
	public static void rateUsLink() { Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game"); }
	public static void moreAppsLink() { Application.OpenURL("https://play.google.com/store/apps/developer?id=Example"); }
}
