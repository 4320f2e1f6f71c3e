/*
 * Static helpers that set up, cache and show interstitial, audio and video ads through several ad
 * SDKs, using the IDs held in the static fields. Toggle_ads switches between the AdmobAd
 * interstitial and the AdController interstitial on Android, chosen by the loaded scene index, and
 * stores in PlayerPrefs which one ran last. The two coroutines poll once per frame until their SDK
 * reports an ad ready, then show it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class AdsTest {
	//Leatbolt
	public static string UnityAdsId = "YOUR_UNITY_ADS_GAME_ID";
	public static string LeadboltIntertestialID = "YOUR_LEADBOLT_INTERSTITIAL_SECTION_ID";
	public static string LeatboltAudioAd = "YOUR_LEADBOLT_AUDIO_SECTION_ID";
	public static string LeatboltAlertID = "";//" Enter the leatbolt alert ID with in quotes";

	public static string AppID = "YOUR_ADCOLONY_APP_ID";
	public static string Appversion = "1.0";
	public static string ZoneID = "YOUR_ADCOLONY_ZONE_ID";


	// Use this for initialization
	void Start () {

	}
	public static void ShowAlertAd()
	{
		AdController.initAdWithSectionId(LeatboltAlertID, AdController.TYPE_DISPLAY);
		AdController.loadAd();
	}
	public static void InitializeChartboost()
	{
		ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
	}
	public static void ShowChatboost()
	{
		ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
	}
	public static void InitializeAdsColony()
	{
		// The single zone in ZoneID is registered here with the app version and ID, and
		// DisplayColonyAds polls that same ZoneID.
		AdColony.Configure(Appversion, AppID, new string[]{ZoneID});
	}
	public static void InitializeUnityAds(bool testmode)
	{
		Advertisement.Initialize (UnityAdsId, testmode);
	}
	/// <summary>
	/// Clearing both flags lets the next Toggle_ads call show an ad in a scene of either parity.
	/// </summary>
	public static void ResetToggles()
	{
		PlayerPrefs.SetInt ("togle_Leatbolt", 0);
		PlayerPrefs.SetInt ("togle_Admob", 0);
	}
	public static void Toggle_ads()
	{
		if (Application.platform == RuntimePlatform.Android) {
			// Even scene indices use the AdmobAd interstitial and odd ones use
			// ShowLeadboltIntertestial. Each branch sets its own flag and clears the other, so
			// scenes 2 then 4 show one ad, while scenes 2 then 3 show two.
			if (Application.loadedLevel %2 == 0) {
				if (PlayerPrefs.GetInt ("togle_Admob") == 0) {
					AdmobAd.Instance ().LoadInterstitialAd (false);
					PlayerPrefs.SetInt ("togle_Admob", 1);
					PlayerPrefs.SetInt ("togle_Leatbolt", 0);
					Debug.Log("Admob Called");
				}
			} else {
				if (PlayerPrefs.GetInt ("togle_Leatbolt") == 0) {
					ShowLeadboltIntertestial ();
					PlayerPrefs.SetInt ("togle_Leatbolt", 1);
					PlayerPrefs.SetInt ("togle_Admob", 0);
					Debug.Log("LeatBolt Called");
				}
			}
		}
	}
	public static void ShowLeadboltIntertestial()
	{
		// Both display methods call AdController with TYPE_DISPLAY and differ only in the section
		// ID they pass.
		AdController.initAdWithSectionId(LeadboltIntertestialID, AdController.TYPE_DISPLAY);
		AdController.loadAd();

	}
	public static void ShowLeadboltAudioAD()
	{
		AdController.initAdWithSectionId(LeatboltAudioAd, AdController.TYPE_AUDIO);
		AdController.loadAudioAd();
	}
	/// <summary>
	/// Yielding null resumes the loop on the next frame, so the wait never stalls a frame; if no ad
	/// becomes ready, the coroutine keeps polling.
	/// </summary>
	public static IEnumerator displayunityads()
	{
		// Wait until an ad is ready
		while (!Advertisement.IsReady())
			yield return null;
		
		// Show the ad once it is ready
		Advertisement.Show();
	}
	public static IEnumerator DisplayColonyAds()
	{
		// Wait until a video is available
		while (!AdColony.IsVideoAvailable(ZoneID))
			yield return null;
		
		// Show the video once it is available
		AdColony.ShowVideoAd(ZoneID);
	}


}
