// Stand-ins for the ad services (Unity Ads, AdMob, Leadbolt, Chartboost, AdColony): they log what
// they are asked through Debug.Log and show nothing.
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static void Initialize(string gameId, bool testMode) { Debug.Log("Advertisement.Initialize " + gameId + " " + testMode); }
		/// <summary>
		/// IsReady always returns true here, whereas Unity Ads returns true only once an ad is
		/// ready.
		/// </summary>
		public static bool IsReady() { return true; }
		public static void Show() { Debug.Log("Advertisement.Show"); }
	}
}

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation();
	}

	public static class Chartboost
	{
		public static void cacheInterstitial(CBLocation location) { Debug.Log("Chartboost.cacheInterstitial"); }
		public static void showInterstitial(CBLocation location) { Debug.Log("Chartboost.showInterstitial"); }
	}
}

public class AdmobAd
{
	public enum BannerAdType { SMART_BANNER }
	public enum AdLayout { BOTTOM_CENTER }
	static readonly AdmobAd instance = new AdmobAd();

	public static AdmobAd Instance() { return instance; }
	public void LoadBannerAd(BannerAdType type, AdLayout layout) { Debug.Log("AdmobAd.LoadBannerAd " + type + " " + layout); }
	public void ShowBannerAd() { Debug.Log("AdmobAd.ShowBannerAd"); }
	public void ShowInterstitialAd() { Debug.Log("AdmobAd.ShowInterstitialAd"); }
	public void LoadInterstitialAd(bool show) { Debug.Log("AdmobAd.LoadInterstitialAd " + show); }
}

public static class AdController
{
	public const string TYPE_DISPLAY = "display", TYPE_AUDIO = "audio";
	public static void initAdWithSectionId(string sectionId, string type) { Debug.Log("AdController.initAdWithSectionId " + sectionId + " " + type); }
	public static void loadAd() { Debug.Log("AdController.loadAd"); }
	public static void loadAudioAd() { Debug.Log("AdController.loadAudioAd"); }
}

public static class AdColony
{
	public static void Configure(string version, string appId, string[] zones) { Debug.Log("AdColony.Configure " + version + " " + appId); }
	/// <summary>
	/// Every zone reports a video as available here, unlike AdColony, which depends on a loaded ad.
	/// </summary>
	public static bool IsVideoAvailable(string zone) { return true; }
	public static void ShowVideoAd(string zone) { Debug.Log("AdColony.ShowVideoAd " + zone); }
}
