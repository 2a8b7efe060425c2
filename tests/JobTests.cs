// One short test for each job of the game, run through the scenes as the start (example/) joins them,
// then the rules and branches that the jobs rest on.
using System.Linq;
using ChartboostSDK;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// xUnit builds a new instance for every test, so the constructor calls Host.Reset before each one.
/// Parallel runs are turned off for the whole assembly because the tests set and read shared static
/// values such as PlayerPrefs, Time.timeScale, the Fill flags and Host.Said.
/// </summary>
public class JobTests
{
	public JobTests () => Host.Reset ();

	/// <summary>
	/// Each test calls Play once, either directly or through Drive, and that is the only place
	/// Game.Start runs. Later steps in the same test go through Do, so the game is not started a
	/// second time.
	/// </summary>
	static void Play (params string[] commands)
	{
		Game.Start ();
		Do (commands);
	}

	static void Do (params string[] commands)
	{
		// Commands run one by one in the given order, and each one sees the scene and the clock
		// left by the one before it. Reordering the arguments therefore changes what a test
		// checks.
		foreach (var command in commands) Game.Run (command);
	}

	static void Drive (params string[] commands)
	{
		// This chain goes from boot to the driving scene. "wait 3" passes the boot delay and loads
		// scene 1, OnPlay loads scene 2, the first OnSelect loads scene 3 and the second loads
		// scene 4, as the other tests' scene asserts show.
		Play ("wait 3", "OnPlay", "OnSelect", "OnSelect");
		Do (commands);
	}

	/// <summary>
	/// GameObject.Find returns only active objects, so an Assert.Null on Find also passes when the
	/// object exists but is inactive.
	/// </summary>
	static GameObject Find (string name) => GameObject.Find (name);

	/// <summary>
	/// GetComponentInChildren also checks the object itself. If the name is not found, Find returns
	/// null and reading .transform throws instead of failing an assert.
	/// </summary>
	static string Text (string name) => Find (name).transform.GetComponentInChildren<Text> ().text;

	/// <summary>
	/// GetInt returns 0 for a key that was never saved, so asserting 0 cannot tell "reset to 0"
	/// apart from "never written".
	/// </summary>
	static int Pref (string key) => PlayerPrefs.GetInt (key);

	static int Scene => SceneManager.GetActiveScene ().buildIndex;

	/// <summary>
	/// These are the log lines from starting the game up to the menu: scene 0, two banners and the
	/// splash. "[Scene] 1" is not included, so only tests that compare the log before the
	/// three-second mark can use this prefix.
	/// </summary>
	static readonly string[] Boot = { "[Scene] 0", "[AdMob] banner", "[StartApp] banner", "[StartApp] splash" };

	/// <summary>The level failed: AdMob-first ad, time stopped, the fail panel and sound.</summary>
	static void AssertFailed ()
	{
		Assert.Equal (0, Time.timeScale);
		Assert.NotNull (Find ("Fail Panel"));
		// The log is compared in full and in order, so callers clear Host.Said just before the
		// failing step. A second failure entry would make this assert fail.
		Assert.Equal (new [] { "[AdMob] interstitial", "[Audio] Fail" }, Host.Said);
	}

	[Fact]
	public void Boot_PicksThePublisherSetsUpEveryNetworkAndLoadsTheMenuAfterThreeSeconds ()
	{
		// At 2.9 s the game is still in scene 0, so the boot setup can be checked. The 0.2 s wait
		// at the end crosses the three-second mark into scene 1.
		Play ("wait 2.9");
		Assert.Equal (0, Scene);
		Assert.Equal ("NORSAZA", PlayerPrefs.GetString ("UserPref"));
		Assert.Equal ("ADCOLONY_ZONE_ID_ANDROID_3", UserPreferences.adcolonyZoneId);
		Assert.EndsWith ("Three", UserPreferences.moreAppsLink);
		Assert.True (Advertisement.IsReady ("rewardedVideo"));
		Assert.True (Chartboost.hasInterstitial (CBLocation.HomeScreen) && Chartboost.hasRewardedVideo (CBLocation.HomeScreen));
		Assert.True (AdColony.IsVideoAvailable (UserPreferences.adcolonyZoneId));
		AdsNetwork.ShowNonIncentiveAd ("admob");
		AdsNetwork.ShowNonIncentiveAd ("startapp");
		// Showing each ad directly adds exactly one line after the boot lines, so each network had
		// an ad ready when it was asked.
		Assert.Equal (Boot.Concat (new [] { "[AdMob] interstitial", "[StartApp] interstitial" }), Host.Said);
		Do ("wait 0.2");
		Assert.Equal (1, Scene);
	}

	[Fact]
	public void InterstitialAds_ReloadAfterEachShowAndAnUnknownNameShowsNothing ()
	{
		Play ();
		// The second round shows both ads again, which means an ad was loaded after each show.
		// "AdMob" with capital letters adds nothing to the log, so the names must match exactly.
		for (int i = 0; i < 2; i++) {
			AdsNetwork.ShowNonIncentiveAd ("admob");
			AdsNetwork.ShowNonIncentiveAd ("startapp");
		}
		AdsNetwork.ShowNonIncentiveAd ("AdMob");
		Assert.Equal (Boot.Concat (Enumerable.Repeat (new [] { "[AdMob] interstitial", "[StartApp] interstitial" }, 2).SelectMany (pair => pair)), Host.Said);
	}

	[Theory]
	[InlineData ("unity", "Unity Ads,StartApp,Chartboost,AdColony")]
	[InlineData ("admob", "AdMob,Unity Ads,StartApp,Chartboost,AdColony")]
	[InlineData ("startapp", "StartApp,Unity Ads,Chartboost,AdColony")]
	[InlineData ("chartboost", "Chartboost,Unity Ads,StartApp,AdColony")]
	[InlineData ("adcolony", "AdColony,Unity Ads,StartApp,Chartboost")]
	public void InterstitialAds_FallBackInOrderAndShowNothingWhenNoNetworkIsReady (string priority, string order)
	{
		Play ();
		// The StartApp ad loaded at boot is its last one.
		StartApp.StartAppWrapper.Fill = false;
		// Each round expects exactly one line, from the next network in the list, and then turns
		// that network's Fill off. For "admob", the first call shows AdMob, InterstitialAd.Fill
		// goes false, and the next call falls back to Unity Ads.
		foreach (var network in order.Split (',')) {
			Host.Said.Clear ();
			AdsNetwork.ShowNonIncentiveAd (priority);
			Assert.StartsWith ("[" + network + "]", Assert.Single (Host.Said));
			// The &= keeps a flag false once it has been cleared, so each round still has every
			// earlier network switched off.
			Advertisement.Fill &= network != "Unity Ads";
			InterstitialAd.Fill &= network != "AdMob";
			Chartboost.Fill &= network != "Chartboost";
			AdColony.Fill &= network != "AdColony";
		}
		Host.Said.Clear ();
		AdsNetwork.ShowNonIncentiveAd (priority);
		Assert.Empty (Host.Said);
	}

	[Fact]
	public void RemoveAds_StopsInterstitialsBannersAndSplashButNotRewardedVideos ()
	{
		// The flag is set before Play so it is already saved when the game boots. The log then
		// holds only the scene changes and the rewarded video, and that video still pays 500.
		PlayerPrefs.SetInt ("RemoveAds", 1);
		Play ("wait 3");
		foreach (var priority in new [] { "unity", "admob", "startapp", "chartboost", "adcolony" }) AdsNetwork.ShowNonIncentiveAd (priority);
		Do ("GetCoins");
		Assert.Equal (new [] { "[Scene] 0", "[Scene] 1", "[Unity Ads] rewardedVideo Finished" }, Host.Said);
		Assert.Equal (500, Pref ("Coins"));
	}

	[Fact]
	public void GetCoins_AddsFiveHundredOnceForAFinishedVideoInEveryScene ()
	{
		// Coins add up across scenes: 500 in the menu, 1000 in scene 2, "1500" on the coin label
		// in scene 3, and 2000 in scene 4.
		Play ("wait 3", "GetCoins");
		Assert.Equal (500, Pref ("Coins"));
		Do ("OnPlay", "GetCoins");
		Assert.Equal (1000, Pref ("Coins"));
		Do ("OnSelect", "GetCoins");
		Assert.Equal ("1500", Text ("Coins"));
		Do ("OnSelect", "GetCoins");
		Assert.Equal (2000, Pref ("Coins"));
	}

	[Fact]
	public void GetCoins_ASkippedVideoAddsNothingAndChartboostIsTheFallback ()
	{
		Play ("wait 3");
		// A skipped Unity video pays nothing. With Unity fill turned off, the next request is
		// served by the Chartboost rewarded video, and that one pays 500.
		Advertisement.Result = ShowResult.Skipped;
		Do ("GetCoins");
		Assert.Equal (0, Pref ("Coins"));
		Advertisement.Fill = false;
		Do ("GetCoins");
		Assert.Equal (500, Pref ("Coins"));
		Assert.Equal ("[Chartboost] rewarded video", Host.Said.Last ());
	}

	[Fact]
	public void Banners_ActOnTheLoadedAdMobBannerAndTheAddedStartAppOne ()
	{
		// Waiting one second stays inside boot, so the log still starts with the Boot lines and
		// then holds only the four banner calls.
		Play ("wait 1");
		AdsNetwork.ShowAdmobBanner ();
		AdsNetwork.HideAdmobBanner ();
		AdsNetwork.DestroyAdmobBanner ();
		AdsNetwork.RemoveStartappBanner ();
		Assert.Equal (Boot.Concat (new [] { "[AdMob] banner shown", "[AdMob] banner hidden", "[AdMob] banner destroyed", "[StartApp] banner removed" }), Host.Said);
	}

	[Fact]
	public void MainMenu_PunchesPlayOpensLinksAsksBeforeQuittingAndPlays ()
	{
		// The extra 2.1 s lets the Play button's scale move away from 1. "UI NORSAZA" matches the
		// value boot saved under "UserPref".
		Play ("wait 3", "wait 2.1");
		Assert.NotEqual (1f, Find ("Play").transform.localScale.x);
		Assert.NotNull (Find ("UI NORSAZA"));
		Assert.Null (Find ("UI SYTARA"));
		Host.Said.Clear ();
		Do ("OnMore", "OnRate", "key Escape", "key Escape");
		Assert.Equal (0, Time.timeScale);
		Assert.NotNull (Find ("Exit Panel"));
		// OnNo sets the time scale back to 1 and closes the exit panel. OnYes sets Host.quit, yet
		// OnPlay still shows an AdMob interstitial and loads scene 2.
		Do ("OnNo");
		Assert.Equal (1, Time.timeScale);
		Assert.Null (Find ("Exit Panel"));
		Do ("OnYes", "OnPlay");
		Assert.True (Host.quit);
		Assert.Equal (new [] { "[OpenURL] " + UserPreferences.moreAppsLink, "[OpenURL] " + UserPreferences.rateUsLink, "[Unity Ads] video", "[Quit]", "[AdMob] interstitial", "[Scene] 2" }, Host.Said);
	}

	[Fact]
	public void LevelSelection_UnlocksLevelOneFirstThenSelectsTheHighestOrAPlayableLevel ()
	{
		Play ("wait 3", "OnPlay");
		// These asserts show that child 0 marks the selected level and child 1 is active on locked
		// levels. With no saved progress, level 1 is selected and unlocked.
		Assert.True (Shown ("1", 0) && !Shown ("1", 1));
		Assert.Equal (1, Pref ("LevelId"));
		PlayerPrefs.SetInt ("UnlockedLevels", 3);
		Do ("OnBack", "OnPlay");
		// All twelve buttons are checked. With UnlockedLevels at 3, only levels 1 to 3 have child
		// 1 off, and the highest of them is selected.
		Assert.Equal (new [] { "1", "2", "3" }, Enumerable.Range (1, 12).Select (i => i.ToString ()).Where (level => !Shown (level, 1)));
		Assert.True (Shown ("3", 0));
		Assert.Equal (3, Pref ("LevelId"));
		Do ("OnLevel 2");
		Assert.True (Shown ("2", 0) && !Shown ("3", 0));
		Assert.Equal (2, Pref ("LevelId"));
		Host.Said.Clear ();
		Do ("OnSelect");
		// Confirming a level shows a Chartboost interstitial first, then loads scene 3.
		Assert.Equal (new [] { "[Chartboost] interstitial", "[Scene] 3" }, Host.Said);
	}

	/// <summary>
	/// activeSelf reads the child's own flag and ignores its parents' state.
	/// </summary>
	static bool Shown (string level, int child) => Find (level).transform.GetChild (child).gameObject.activeSelf;

	[Fact]
	public void LevelSelection_ALockedLevelShowsThePopupForTwoSeconds ()
	{
		// Level 2 is locked, so its popup is still there after 1.9 s and gone by 2.1 s. LevelId
		// stays at 1.
		Play ("wait 3", "OnPlay", "OnLevel 2", "wait 1.9");
		Assert.NotNull (Find ("Popup"));
		Assert.Equal (1, Pref ("LevelId"));
		Do ("wait 0.2");
		Assert.Null (Find ("Popup"));
	}

	[Fact]
	public void BusSelection_BrowsesBusesAndUnlocksOnlyWithEnoughCoins ()
	{
		// Starting with 60000 coins, bus 2 costs 50000 and leaves 10000, which is below bus 3's
		// price of 100000. So the second unlock shows Popup2, leaves the coins unchanged and never
		// writes "Bus3".
		PlayerPrefs.SetInt ("Coins", 60000);
		Play ("wait 3", "OnPlay", "OnSelect");
		Assert.Equal ("60000", Text ("Coins"));
		Assert.Equal (1, Pref ("BusId"));
		Assert.Equal ("Bus texture 3", Find ("Bus1").GetComponent<MeshRenderer> ().material.mainTexture.name);
		Assert.Equal (new Vector3 (-7.5f, 1.5f, -20), Find ("Main Camera").transform.position);
		Assert.Null (Find ("Price"));
		Do ("OnRightArrow");
		Assert.Null (Find ("Bus1"));
		Assert.NotNull (Find ("Bus2"));
		// These are the stat bars for bus 2. Bus 1 shows no price because it needs no unlock.
		Assert.Equal (new [] { 0.7f, 0.8f, 0.6f }, new [] { "Speed", "Power", "Fuel" }.Select (bar => Find (bar).GetComponent<Image> ().fillAmount));
		Assert.Equal ("50000", Text ("Price"));
		Assert.NotNull (Find ("Unlock"));
		Assert.Equal (1, Pref ("BusId"));
		Do ("OnUnlock");
		Assert.Equal ("10000", Text ("Coins"));
		Assert.Equal (2, Pref ("BusId"));
		Assert.NotNull (Find ("Popup1"));
		Assert.Null (Find ("Unlock"));
		Do ("OnRightArrow", "OnUnlock");
		Assert.NotNull (Find ("Popup2"));
		Assert.Equal (10000, Pref ("Coins"));
		Assert.Equal ("Locked", PlayerPrefs.GetString ("Bus3", "Locked"));
		Do ("OnSelect");
		Assert.Equal (4, Scene);
		Assert.Equal (2, Pref ("BusId"));
	}

	[Fact]
	public void BusSelection_ArrowsStopAtTheFirstAndLastBus ()
	{
		// OnLeftArrow at the first bus keeps Bus1. Three presses of OnRightArrow then stop at
		// Bus3, leaving one active child out of three.
		Play ("wait 3", "OnPlay", "OnSelect", "OnLeftArrow");
		Assert.NotNull (Find ("Bus1"));
		Do ("OnRightArrow", "OnRightArrow", "OnRightArrow");
		Assert.Equal (new [] { "Bus3" }, Enumerable.Range (0, 3).Select (i => Find ("Buses").transform.GetChild (i).gameObject).Where (bus => bus.activeSelf).Select (bus => bus.name));
		Assert.Equal ("100000", Text ("Price"));
		Do ("OnBack");
		Assert.Equal (2, Scene);
	}

	[Fact]
	public void Driving_ShowsTheSavedBusWithThePublishersTexturesAndPointsEverythingAtIt ()
	{
		// BusId is set before Drive so the driving scene reads it. The camera, minimap, compass
		// and target spot all end up on that bus.
		PlayerPrefs.SetInt ("BusId", 2);
		Drive ();
		var bus = Find ("Bus2");
		Assert.Null (Find ("Bus1"));
		Assert.Equal ("Bus texture 6", bus.GetComponent<MeshRenderer> ().material.mainTexture.name);
		Assert.Same (bus.transform, Find ("Main Camera").GetComponent<EVP.VehicleCameraController> ().target);
		Assert.Same (bus, Find ("MiniMap").GetComponent<bl_MiniMap> ().m_Target);
		Assert.Same (bus.transform, Find ("Compass").GetComponent<bl_MMCompass> ().Target);
		Assert.Same (bus.transform, Find ("Target Spot").transform.parent);
	}

	[Fact]
	public void Controls_SwapTheGearAndSetAccelerationAndBrake ()
	{
		// The first OnGear switches to reverse, so OnRaceDown gives -1. The second switches back
		// to drive, so it gives +1. Releasing either pedal sets its value back to 0.
		Drive ("OnGear", "OnRaceDown");
		Assert.Equal ("ReverseGear", Find ("Gear").GetComponent<Image> ().sprite.name);
		Assert.Equal (-1, GameUI.acceleration);
		Do ("OnRaceUp");
		Assert.Equal (0, GameUI.acceleration);
		Do ("OnGear", "OnRaceDown", "OnBrakeDown");
		Assert.Equal ("DriveGear", Find ("Gear").GetComponent<Image> ().sprite.name);
		Assert.Equal (1, GameUI.acceleration);
		Assert.Equal (1, GameUI.brake);
		Do ("OnBrakeUp");
		Assert.Equal (0, GameUI.brake);
	}

	[Fact]
	public void PauseMenu_PausesResumesRestartsGoesOnAndLeaves ()
	{
		Drive ("OnPause");
		Assert.Equal (0, Time.timeScale);
		Assert.NotNull (Find ("Pause Panel"));
		// The engine sound object is inactive while paused, since Find does not return inactive
		// objects.
		Assert.Null (Find ("Engine Sound"));
		Do ("OnResume");
		Assert.Equal (1, Time.timeScale);
		Assert.Null (Find ("Pause Panel"));
		Assert.NotNull (Find ("Engine Sound"));
		Host.Said.Clear ();
		// OnRestart and OnNext each reload scene 4, and OnNext also moves LevelId to 2. OnHome
		// sets the time scale back to 1, then shows a Chartboost interstitial before scene 1.
		Do ("OnRate", "OnPause", "OnRestart", "OnNext");
		Assert.Equal (2, Pref ("LevelId"));
		Assert.NotNull (Find ("Level2"));
		Do ("OnPause", "OnHome");
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (new [] { "[OpenURL] " + UserPreferences.rateUsLink, "[Unity Ads] video", "[Scene] 4", "[Scene] 4", "[Chartboost] interstitial", "[Scene] 1" }, Host.Said);
	}

	[Fact]
	public void Timer_CountsDownEachSecondAndFailsTheLevelAtZero ()
	{
		Drive ();
		// The level objects are turned off so no task finishes the level during the long waits.
		// The timer reads 1:59 after 1 s and 0:00 after 120 s in total.
		Find ("Levels").SetActive (false);
		Do ("wait 1");
		Assert.Equal ("1:59", Text ("TimeBar"));
		Host.Said.Clear ();
		Do ("wait 119");
		Assert.Equal ("0:00", Text ("TimeBar"));
		AssertFailed ();
	}

	[Fact]
	public void Fuel_EmptiesByOneCapacityOfTheBusPerTickAndFailsPastEmpty ()
	{
		PlayerPrefs.SetInt ("BusId", 3);
		Drive ();
		var bar = Find ("FuelBar").transform;
		float full = bar.localScale.x;
		Do ("wait 1");
		// After one second the bar is 60/90000 shorter, compared to four decimal places. Setting
		// it to 0.5/90000 leaves less than the 6/90000 that 0.1 s uses at that rate, so the next
		// tick goes past empty.
		Assert.Equal (full - 60 / 90000f, bar.localScale.x, 4);
		bar.localScale = new Vector3 (0.5f / 90000, 1, 1);
		Host.Said.Clear ();
		Do ("wait 0.1");
		AssertFailed ();
	}

	[Fact]
	public void Hits_CountDownByBusAndFailTheLevelOnceAtZero ()
	{
		PlayerPrefs.SetInt ("BusId", 2);
		Drive ("hit Bus2");
		// One hit on bus 2 shows X14. Fifteen more hits stop at X0, and the exact log match proves
		// the level failed only once.
		Assert.Equal ("X14", Text ("HitsBar"));
		Host.Said.Clear ();
		Do (Enumerable.Repeat ("hit Bus2", 15).ToArray ());
		Assert.Equal ("X0", Text ("HitsBar"));
		AssertFailed ();
	}

	[Fact]
	public void Tasks_FollowOneAnotherAndTheLastWinsTheLevel ()
	{
		Drive ();
		Assert.NotNull (Find ("Level1"));
		Assert.Null (Find ("Passenger2"));
		// By 2.5 s the first passenger is gone and the second has appeared. About 9 s in total
		// wins the level. As a worked example, "1:51" left gives 111 × 5 = 555 coins, plus 2000,
		// for a total of 2555.
		Do ("wait 2.5");
		Assert.Null (Find ("Passenger1"));
		Assert.NotNull (Find ("Passenger2"));
		Host.Said.Clear ();
		Do ("wait 6.5");
		Assert.Equal (0, Time.timeScale);
		var rows = new [] { "Time Left", "Time Reward", "Level Reward", "Total" }.Select (Text).ToArray ();
		var left = rows [0].Split (':').Select (int.Parse).ToArray ();
		Assert.Equal (((left [0] * 60 + left [1]) * 5).ToString (), rows [1]);
		Assert.Equal ("2000", rows [2]);
		Assert.Equal ((int.Parse (rows [1]) + 2000).ToString (), rows [3]);
		Assert.Equal (int.Parse (rows [3]), Pref ("Coins"));
		Assert.Equal (2, Pref ("UnlockedLevels"));
		Assert.Equal (new [] { "[AdMob] interstitial", "[Audio] Win" }, Host.Said);
	}

	[Fact]
	public void Win_OfAReplayedLevelAddsCoinsButUnlocksNothing ()
	{
		PlayerPrefs.SetInt ("UnlockedLevels", 3);
		// Level 1 is replayed with three levels unlocked. Coins start at 0, so the saved coins
		// equal the panel's Total, and UnlockedLevels stays at 3.
		Play ("wait 3", "OnPlay", "OnLevel 1", "OnSelect", "OnSelect", "wait 9");
		Assert.NotNull (Find ("Win Panel"));
		Assert.Equal (int.Parse (Text ("Total")), Pref ("Coins"));
		Assert.Equal (3, Pref ("UnlockedLevels"));
	}

	[Fact]
	public void Traffic_ReleasesAVehicleOfEachSetEveryFiveSecondsAndSpinsAllTires ()
	{
		Drive ();
		// No car has appeared by 4.9 s, though the tires have already turned. By 5.1 s each set
		// has released Car1 on its spline, and Car2 follows five seconds later.
		Find ("Levels").SetActive (false);
		var tire = Find ("Traffic A").transform.GetChild (1).GetChild (0);
		var before = tire.rotation;
		Do ("wait 4.9");
		Assert.NotEqual (before, tire.rotation);
		Assert.Null (Find ("Traffic A Car1"));
		Do ("wait 0.2");
		Assert.True (Find ("Traffic A Car1").GetComponent<SWS.splineMove> ().enabled);
		Assert.NotNull (Find ("Traffic B Car1"));
		Assert.Null (Find ("Traffic A Car2"));
		Do ("wait 5");
		Assert.NotNull (Find ("Traffic A Car2"));
	}

	[Fact]
	public void Crossing_PausesWhileABusIsInItsTriggerAndResumesFiveSecondsAfterItLeaves ()
	{
		// The crossing is still paused 4.9 s after the Bus-tagged collider leaves and resumes by
		// 5.1 s.
		Drive ("enter Crossing Bus", "exit Crossing Bus", "wait 4.9");
		var mover = Find ("Crossing").GetComponent<SWS.splineMove> ();
		Assert.True (mover.isPaused);
		Do ("wait 0.2");
		Assert.False (mover.isPaused);
	}

	[Fact]
	public void Crossing_IgnoresCollidersWithOtherTags ()
	{
		Drive ("enter Crossing Player");
		var mover = Find ("Crossing").GetComponent<SWS.splineMove> ();
		Assert.False (mover.isPaused);
		// The Player tag does nothing. A Traffic-tagged collider does pause the crossing, and a
		// Player exit does not start the resume countdown, so the crossing is still paused after 6
		// s.
		Do ("enter Crossing Traffic", "exit Crossing Player", "wait 6");
		Assert.True (mover.isPaused);
	}

	[Fact]
	public void Passenger_WalksToItsTargetThenIdlesAndVanishes ()
	{
		Drive ();
		var passenger = Find ("Passenger1");
		Assert.NotNull (passenger);
		Do ("wait 1");
		// After 1 s the passenger is walking and has reached z 1.4 to 1.6. At 2.5 s it is
		// inactive, with the idle animation still set.
		Assert.True (passenger.GetComponent<Animation> ().IsPlaying ("Move_Walk225"));
		Assert.InRange (passenger.transform.position.z, 1.4f, 1.6f);
		Do ("wait 1.5");
		Assert.False (passenger.activeSelf);
		Assert.True (passenger.GetComponent<Animation> ().IsPlaying ("Idle_Combat_Base"));
	}

	[Fact]
	public void Effects_TurnTheArrowAndFadeTheImageOutAndIn ()
	{
		Drive ();
		var arrow = Find ("Arrow").transform;
		Do ("wait 0.5");
		// After half a second the arrow's rotation y is negative. Each fade reaches full alpha, or
		// zero alpha, within 0.5 s.
		Assert.True (arrow.rotation.y < 0);
		var image = Find ("Fader").GetComponent<Image> ();
		Do ("FadeOut", "wait 0.5");
		Assert.True (image.color.a >= 1);
		Do ("FadeIn", "wait 0.5");
		Assert.True (image.color.a <= 0);
	}
}
