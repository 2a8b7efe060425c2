// Stand-ins for the five ad SDKs that AdsNetwork calls: Unity Ads (UnityEngine.Advertisements), AdMob
// (GoogleMobileAds.Api), StartApp, Chartboost (ChartboostSDK) and AdColony. No network: each ad, banner
// or splash shown is one printed line. Fill says whether a network has an ad to give, true unless a test
// sets it false; Advertisement.Result is how the viewer ends a rewarded video, Finished unless a test
// sets it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool Fill = true;
		public static ShowResult Result = ShowResult.Finished;
		static bool initialized;

		public static bool isSupported => true;

		public static void Initialize (string gameId, bool testMode) => initialized = gameId != string.Empty;

		public static bool IsReady (string placementId = null) => initialized && Fill;

		public static void Show () => Host.Say ("[Unity Ads] video");

		public static void Show (string placementId, ShowOptions options)
		{
			Host.Say ("[Unity Ads] " + placementId + " " + Result);
			// The callback runs inside Show, at once, with the fixed Result; in Unity Ads it comes
			// after the video has ended.
			options.resultCallback?.Invoke (Result);
		}

		internal static void Reset ()
		{
			Fill = true;
			Result = ShowResult.Finished;
			initialized = false;
		}
	}
}

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom }

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize ();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build () => new AdRequest ();
		}
	}

	/// <summary>Shows once, then the viewer closes it.</summary>
	public class InterstitialAd
	{
		public static bool Fill = true;
		readonly string adUnitId;
		bool loaded;

		public event EventHandler<EventArgs> OnAdClosed;

		public InterstitialAd (string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd (AdRequest request) => loaded = adUnitId != string.Empty;

		public bool IsLoaded () => loaded && Fill;

		public void Show ()
		{
			loaded = false;
			Host.Say ("[AdMob] interstitial");
			// OnAdClosed fires inside Show, before it returns; AdMob raises it when the viewer
			// closes the ad.
			OnAdClosed?.Invoke (this, EventArgs.Empty);
		}
	}

	public class BannerView
	{
		/// <summary>
		/// Ignores all its arguments, where AdMob's constructor creates a banner for that unit,
		/// size and position.
		/// </summary>
		public BannerView (string adUnitId, AdSize adSize, AdPosition position)
		{
		}

		public void LoadAd (AdRequest request) => Host.Say ("[AdMob] banner");

		public void Show () => Host.Say ("[AdMob] banner shown");

		public void Hide () => Host.Say ("[AdMob] banner hidden");

		public void Destroy () => Host.Say ("[AdMob] banner destroyed");
	}
}

namespace StartApp
{
	public static class StartAppWrapper
	{
		public interface AdEventListener
		{
			void onReceiveAd ();

			void onFailedToReceiveAd ();
		}

		public enum BannerType { AUTOMATIC }

		public enum BannerPosition { TOP, BOTTOM }

		public static bool Fill = true;
		static bool ready, splashShown, banner;

		public static void init () => ready = true;

		public static void loadAd (AdEventListener listener)
		{
			if (ready && Fill) listener.onReceiveAd (); else listener.onFailedToReceiveAd ();
		}

		public static void showAd () => Host.Say ("[StartApp] interstitial");

		/// <summary>Shows once a run.</summary>
		public static void showSplash ()
		{
			if (!splashShown) Host.Say ("[StartApp] splash");
			splashShown = true;
		}

		public static void addBanner (BannerType type, BannerPosition position)
		{
			banner = true;
			Host.Say ("[StartApp] banner");
		}

		public static void removeBanner ()
		{
			if (banner) Host.Say ("[StartApp] banner removed");
			banner = false;
		}

		internal static void Reset ()
		{
			Fill = true;
			ready = splashShown = banner = false;
		}
	}
}

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation HomeScreen = new CBLocation ();
	}

	public static class Chartboost
	{
		public static bool Fill = true;
		static bool created;
		static readonly HashSet<CBLocation> interstitials = new HashSet<CBLocation> (), videos = new HashSet<CBLocation> ();

		public static event Action<CBLocation, int> didCompleteRewardedVideo;

		public static void CreateWithAppId (string appId, string appSignature) => created = appId != string.Empty && appSignature != string.Empty;

		public static void cacheInterstitial (CBLocation location)
		{
			if (created) interstitials.Add (location);
		}

		public static void cacheRewardedVideo (CBLocation location)
		{
			if (created) videos.Add (location);
		}

		public static bool hasInterstitial (CBLocation location) => Fill && interstitials.Contains (location);

		public static bool hasRewardedVideo (CBLocation location) => Fill && videos.Contains (location);

		public static void showInterstitial (CBLocation location) => Host.Say ("[Chartboost] interstitial");

		public static void showRewardedVideo (CBLocation location)
		{
			Host.Say ("[Chartboost] rewarded video");
			// The completion event fires at once with a reward of 0; Chartboost fires it after the
			// video is watched.
			didCompleteRewardedVideo?.Invoke (location, 0);
		}

		internal static void Reset ()
		{
			Fill = true;
			created = false;
			interstitials.Clear ();
			videos.Clear ();
			didCompleteRewardedVideo = null;
		}
	}
}

public static class AdColony
{
	public static bool Fill = true;
	public static Action<bool> OnVideoFinished;
	static string[] zones = new string[0];

	public static void Configure (string appVersion, string appId, string[] zoneIds) => zones = appId == string.Empty ? new string[0] : zoneIds;

	public static bool IsVideoAvailable (string zoneId) => Fill && Array.IndexOf (zones, zoneId) >= 0;

	public static void ShowVideoAd (string zoneId)
	{
		Host.Say ("[AdColony] video");
		OnVideoFinished?.Invoke (true);
	}

	internal static void Reset ()
	{
		Fill = true;
		zones = new string[0];
		OnVideoFinished = null;
	}
}
