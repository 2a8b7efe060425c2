/*
 * Sets up five ad networks at startup (Unity Ads, AdMob, StartApp, Chartboost, AdColony) and
 * provides static calls that show an interstitial or a rewarded video from whichever network is
 * ready, trying a preferred network first and then falling back in a fixed order. Static fields
 * hold the AdMob objects and a StartApp loaded flag, so the static show methods can use what Start
 * prepared; Start must therefore run before any show call. A PlayerPrefs "RemoveAds" value other
 * than 0 stops banners, the splash and interstitials, but not rewarded videos. A finished rewarded
 * video raises IncentiveAdReward, which the bus selection and game UI scripts use to add coins.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
using ChartboostSDK;

public class AdsNetwork : MonoBehaviour
{
	public delegate void AdReward();
	/// <summary>
	/// Raised with no arguments when a Unity rewarded video finishes or Chartboost reports a
	/// completed rewarded video; subscribers attach in OnEnable and detach in OnDisable, and the
	/// null checks before raising cover the case of none.
	/// </summary>
	public static event AdReward IncentiveAdReward;

	static BannerView bannerView;
	static InterstitialAd admobInterstitial;

	/// <summary>
	/// Passed to StartApp loadAd as the callback; a successful load sets the shared static flag
	/// that ShowNonIncentiveAd checks, while a failed load leaves it false, so StartApp is simply
	/// skipped in the fallback order.
	/// </summary>
	public class StartappAdEventListener : StartApp.StartAppWrapper.AdEventListener
	{
		public void onReceiveAd()
		{
		isStartappInterstitialLoaded = true;
		}

		public void onFailedToReceiveAd()
		{
		}
	}

	static StartappAdEventListener startappAdEventListener = new StartappAdEventListener();
	/// <summary>
	/// True from a successful StartApp load until the next show; every show path clears it and
	/// requests the next ad.
	/// </summary>
	static bool isStartappInterstitialLoaded = false;
		
	/// <summary>
	/// Each network is initialised before its first load or cache request: for example, StartApp
	/// init comes before loadAd, and Chartboost is created and given its reward delegate before
	/// caching.
	/// </summary>
	void Start () {

		InitializeUnityAdvertisement ();

		LoadAdmobInterstitial ();
		LoadAdmobBanner ();

		InitializeStartappSDK ();
		LoadStartappInterstitial ();
		LoadStartappBanner ();

		CreateChartboostAppId ();
		SetupChartboostDelegate ();
		CacheChartboostInterstitial ();
		CacheChartboostRewardedVideo ();

		ConfigureAdcolony ();
	}

	/// <summary>
	/// OnGUI can run several times per frame, so the splash request is issued on every GUI pass
	/// while ads are not removed.
	/// </summary>
	void OnGUI() {

		ShowStartappSplash ();
	}

	void InitializeUnityAdvertisement () {

		if (Advertisement.isSupported) {
			Advertisement.Initialize (UserPreferences.unityGameId, false);
		}
	}

	/// <summary>
	/// Skipped when RemoveAds is set, in which case bannerView stays unassigned.
	/// </summary>
	void LoadAdmobBanner () {

		if (PlayerPrefs.GetInt ("RemoveAds", 0) == 0) {		
			bannerView = new BannerView (UserPreferences.admobBannerId, AdSize.Banner, AdPosition.Top);
			AdRequest request = new AdRequest.Builder ().Build ();
			bannerView.LoadAd (request);
		}
	}

	public static void ShowAdmobBanner () {

		bannerView.Show ();
	}

	public static void HideAdmobBanner () {
		
		bannerView.Hide ();
	}

	public static void DestroyAdmobBanner () {
		
		bannerView.Destroy ();
	}

	/// <summary>
	/// Builds a fresh AdMob interstitial and requests an ad. The close handler calls this again, so
	/// a new ad is fetched after each one is shown; RemoveAds is checked only when showing.
	/// </summary>
	void LoadAdmobInterstitial () {

		admobInterstitial = new InterstitialAd (UserPreferences.admobInterstitialId);
		AdRequest request = new AdRequest.Builder ().Build ();
		admobInterstitial.LoadAd (request);
		admobInterstitial.OnAdClosed += HandleAdmobInterstitialOnAdClosed;
	}

	void HandleAdmobInterstitialOnAdClosed (object sender, EventArgs args)
	{
		LoadAdmobInterstitial ();
	}

	void InitializeStartappSDK () {

		StartApp.StartAppWrapper.init ();
	}

	void LoadStartappBanner () {
		
		if (PlayerPrefs.GetInt ("RemoveAds", 0) == 0) {

			StartApp.StartAppWrapper.addBanner (StartApp.StartAppWrapper.BannerType.AUTOMATIC, StartApp.StartAppWrapper.BannerPosition.TOP);
		}
	}

	public static void RemoveStartappBanner () {

		StartApp.StartAppWrapper.removeBanner ();
	}

	void ShowStartappSplash () {

		if (PlayerPrefs.GetInt ("RemoveAds", 0) == 0) {
			
			StartApp.StartAppWrapper.showSplash ();
		}
	}

	static void LoadStartappInterstitial () {

		StartApp.StartAppWrapper.loadAd (startappAdEventListener);
	}

	void CreateChartboostAppId () {

		Chartboost.CreateWithAppId (UserPreferences.chartboostAppId, UserPreferences.chartboostAppSignature);
	}
		
	void SetupChartboostDelegate () {

		Chartboost.didCompleteRewardedVideo += HandleChartboostVideoReward;
	}

	void CacheChartboostInterstitial () {

		Chartboost.cacheInterstitial (CBLocation.HomeScreen);
	}

	void CacheChartboostRewardedVideo () {

		Chartboost.cacheRewardedVideo (CBLocation.HomeScreen);
	}

	void ConfigureAdcolony () {

		AdColony.Configure(
			"version:1.0,store:google",
			UserPreferences.adcolonyAppId,
			new string[] { UserPreferences.adcolonyZoneId });

		AdColony.OnVideoFinished = HandleAdcolonyVideoReward;
	}

	/// <summary>
	/// Shows at most one interstitial-style ad. The named network is tried first, then the others
	/// in the fixed order Unity, StartApp, Chartboost, AdColony; AdMob is tried only under "admob".
	/// For example, "chartboost" with no Chartboost ad cached and Unity ready shows the Unity ad. A
	/// priority matching none of the five branches shows nothing, and so does the case where no
	/// network is ready.
	/// </summary>
	public static void ShowNonIncentiveAd (string priority) {

		if (PlayerPrefs.GetInt ("RemoveAds", 0) == 0) {

			if (priority.Equals ("unity")) {

				if (Advertisement.IsReady ()) {

					Advertisement.Show ();
				} else if (isStartappInterstitialLoaded) {

					StartApp.StartAppWrapper.showAd ();
					// Clearing the flag before reloading means a second call made before the new
					// ad arrives falls through to the next network.
					isStartappInterstitialLoaded = false;
					LoadStartappInterstitial ();
				} else if (Chartboost.hasInterstitial (CBLocation.HomeScreen)) {

					Chartboost.showInterstitial (CBLocation.HomeScreen);
				} else if (AdColony.IsVideoAvailable (UserPreferences.adcolonyZoneId)) {

				AdColony.ShowVideoAd(UserPreferences.adcolonyZoneId);
				}
			} else if (priority.Equals ("admob")) {
				
				if (admobInterstitial.IsLoaded ()) {

					admobInterstitial.Show ();
				} else if (Advertisement.IsReady ()) {
					
					Advertisement.Show ();
				} else if (isStartappInterstitialLoaded) {

					StartApp.StartAppWrapper.showAd ();
					isStartappInterstitialLoaded = false;
					LoadStartappInterstitial ();
				} else if (Chartboost.hasInterstitial (CBLocation.HomeScreen)) {

					Chartboost.showInterstitial (CBLocation.HomeScreen);
				} else if (AdColony.IsVideoAvailable (UserPreferences.adcolonyZoneId)) {

				AdColony.ShowVideoAd(UserPreferences.adcolonyZoneId);
				}
			} else if (priority.Equals ("startapp")) {

				if (isStartappInterstitialLoaded) {

					StartApp.StartAppWrapper.showAd ();
					isStartappInterstitialLoaded = false;
					LoadStartappInterstitial ();
				} else if (Advertisement.IsReady ()) {
					
					Advertisement.Show ();
				} else if (Chartboost.hasInterstitial (CBLocation.HomeScreen)) {

					Chartboost.showInterstitial (CBLocation.HomeScreen);
				} else if (AdColony.IsVideoAvailable (UserPreferences.adcolonyZoneId)) {

				AdColony.ShowVideoAd(UserPreferences.adcolonyZoneId);
				}
			} else if (priority.Equals ("chartboost")) {

				if (Chartboost.hasInterstitial (CBLocation.HomeScreen)) {

					Chartboost.showInterstitial (CBLocation.HomeScreen);
				} else if (Advertisement.IsReady ()) {
					
					Advertisement.Show ();
				} else if (isStartappInterstitialLoaded) {

					StartApp.StartAppWrapper.showAd ();
					isStartappInterstitialLoaded = false;
					LoadStartappInterstitial ();
				} else if (AdColony.IsVideoAvailable (UserPreferences.adcolonyZoneId)) {

				AdColony.ShowVideoAd(UserPreferences.adcolonyZoneId);
				}
			} else if (priority.Equals ("adcolony")) {

				if (AdColony.IsVideoAvailable (UserPreferences.adcolonyZoneId)) {

				AdColony.ShowVideoAd(UserPreferences.adcolonyZoneId);
				} else if (Advertisement.IsReady ()) {
					
					Advertisement.Show ();
				} else if (isStartappInterstitialLoaded) {

					StartApp.StartAppWrapper.showAd ();
					isStartappInterstitialLoaded = false;
					LoadStartappInterstitial ();
				} else if (Chartboost.hasInterstitial (CBLocation.HomeScreen)) {

					Chartboost.showInterstitial (CBLocation.HomeScreen);
				}
			}
		}
	}

	/// <summary>
	/// Rewarded videos are not gated by RemoveAds. Only "unity" and "chartboost" are handled, each
	/// falling back to the other; any other priority shows nothing. The reward arrives later
	/// through the Unity show callback or the Chartboost delegate, not from this call.
	/// </summary>
	public static void ShowIncentiveAd (string priority) {
	
		if (priority.Equals ("unity")) {

			if (Advertisement.IsReady ("rewardedVideo")) {
				var options = new ShowOptions { resultCallback = HandleUnityAdvertisementReward };
				Advertisement.Show ("rewardedVideo", options);
			} else if (Chartboost.hasRewardedVideo (CBLocation.HomeScreen)) {

				Chartboost.showRewardedVideo (CBLocation.HomeScreen);
			}
		} else if (priority.Equals ("chartboost")) {

			if (Chartboost.hasRewardedVideo (CBLocation.HomeScreen)) {

				Chartboost.showRewardedVideo (CBLocation.HomeScreen);
			} else if (Advertisement.IsReady ("rewardedVideo")) {
				var options = new ShowOptions { resultCallback = HandleUnityAdvertisementReward };
				Advertisement.Show ("rewardedVideo", options);
			}
		} 
	}

	/// <summary>
	/// Only ShowResult.Finished raises the reward; skipped or failed results give nothing.
	/// </summary>
	static void HandleUnityAdvertisementReward (ShowResult showResult) {

		switch (showResult) {
		
		case ShowResult.Finished:
			if (IncentiveAdReward != null) {
				IncentiveAdReward ();
			}
			break;
		}
	}

	/// <summary>
	/// Raises the reward for every completed Chartboost rewarded video, whatever the location or
	/// the reward amount passed in.
	/// </summary>
	static void HandleChartboostVideoReward(CBLocation location, int reward) {

		if (IncentiveAdReward != null) {
			IncentiveAdReward ();
		}
	}

	void HandleAdcolonyVideoReward(bool ad_was_shown) {

	}
}
