/*
 * Picks one publisher key and copies that key's ad ids and store links into public static fields
 * that other scripts read, such as MainMenu's store buttons. Awake stores NORSAZA under the
 * UserPref PlayerPrefs key, reads it back and passes it to SetAdIds and SetStoreLinks, so both
 * take their NORSAZA branch. SetUI reads the same UserPref key to choose its UI variant.
 */
using UnityEngine;

public class UserPreferences : MonoBehaviour
{
	// Ad id's
	string unityGameId_Android_SYTARA="UNITY_GAME_ID_ANDROID_1";
	/// <summary>
	/// Each field name joins a value kind, a platform and a publisher key, and SetAdIds and
	/// SetStoreLinks pick fields by the publisher suffix.
	/// </summary>
	string admobBannerId_Android_SYTARA="ADMOB_BANNER_ID_ANDROID_1";
	string admobInterstitialId_Android_SYTARA="ADMOB_INTERSTITIAL_ID_ANDROID_1";
	string chartboostAppId_Android_SYTARA="CHARTBOOST_APP_ID_ANDROID_1";
	string chartboostAppSignature_Android_SYTARA="CHARTBOOST_APP_SIGNATURE_ANDROID_1";



	/// <summary>
	/// iOS values sit beside each Android group, but neither switch reads them, so the statics
	/// always receive the Android strings.
	/// </summary>
	string unityGameId_iOS_SYTARA = "UNITY_GAME_ID_IOS_1";
	string admobBannerId_iOS_SYTARA = string.Empty;
	string admobInterstitialId_iOS_SYTARA = string.Empty;
	string chartboostAppId_iOS_SYTARA = string.Empty;
	string chartboostAppSignature_iOS_SYTARA = string.Empty;

	string moreAppsLink_Android_SYTARA = "https://play.google.com/store/apps/developer?id=Sample+Studio+One";
	string rateUsLink_Android_SYTARA = "https://play.google.com/store/apps/details?id=com.example.one.bus.simulator";

	string moreAppsLink_iOS_SYTARA = string.Empty;
	string rateUsLink_iOS_SYTARA = string.Empty;
	//----------------

	string unityGameId_Android_DORMENO="UNITY_GAME_ID_ANDROID_2";
	string admobBannerId_Android_DORMENO="ADMOB_BANNER_ID_ANDROID_2";
	string admobInterstitialId_Android_DORMENO="ADMOB_INTERSTITIAL_ID_ANDROID_2";
	string chartboostAppId_Android_DORMENO="CHARTBOOST_APP_ID_ANDROID_2";
	string chartboostAppSignature_Android_DORMENO="CHARTBOOST_APP_SIGNATURE_ANDROID_2";

	string unityGameId_iOS_DORMENO = string.Empty;
	string admobBannerId_iOS_DORMENO = string.Empty;
	string admobInterstitialId_iOS_DORMENO = string.Empty;
	string chartboostAppId_iOS_DORMENO = string.Empty;
	string chartboostAppSignature_iOS_DORMENO = string.Empty;

	string moreAppsLink_Android_DORMENO = "https://play.google.com/store/apps/developer?id=Sample+Studio+Two";
	string rateUsLink_Android_DORMENO = "https://play.google.com/store/apps/details?id=com.example.two.bus.simulator";

	string moreAppsLink_iOS_DORMENO = string.Empty;
	string rateUsLink_iOS_DORMENO = string.Empty;
	//----------------


	string unityGameId_Android_NORSAZA="UNITY_GAME_ID_ANDROID_3";
	string admobBannerId_Android_NORSAZA="ADMOB_BANNER_ID_ANDROID_3";
	string admobInterstitialId_Android_NORSAZA="ADMOB_INTERSTITIAL_ID_ANDROID_3";
	string chartboostAppId_Android_NORSAZA="CHARTBOOST_APP_ID_ANDROID_3";
	string chartboostAppSignature_Android_NORSAZA="CHARTBOOST_APP_SIGNATURE_ANDROID_3";
	/// <summary>
	/// Only NORSAZA has AdColony ids. With any other publisher, adcolonyAppId and adcolonyZoneId
	/// keep their previous values.
	/// </summary>
	string adcolonyAppId_Android_NORSAZA="ADCOLONY_APP_ID_ANDROID_3";
	string adcolonyZoneId_Android_NORSAZA="ADCOLONY_ZONE_ID_ANDROID_3";

	string unityGameId_iOS_NORSAZA = string.Empty;
	string admobBannerId_iOS_NORSAZA = string.Empty;
	string admobInterstitialId_iOS_NORSAZA = string.Empty;
	string chartboostAppId_iOS_NORSAZA = string.Empty;
	string chartboostAppSignature_iOS_NORSAZA = string.Empty;

	string moreAppsLink_Android_NORSAZA = "https://play.google.com/store/apps/developer?id=Sample+Studio+Three";
	string rateUsLink_Android_NORSAZA = "https://play.google.com/store/apps/details?id=com.example.three.bus.simulator";

	string moreAppsLink_iOS_NORSAZA = string.Empty;
	string rateUsLink_iOS_NORSAZA = string.Empty;

	/// <summary>
	/// These fields are static, so their values stay after this object or its scene is gone, and
	/// other scripts read them through the class name. Until Awake assigns them, or when the key
	/// matches no case, they stay empty, and MainMenu then passes an empty string to
	/// Application.OpenURL.
	/// </summary>
	public static string unityGameId = string.Empty;
	public static string admobBannerId = string.Empty;
	public static string admobInterstitialId = string.Empty;
	public static string chartboostAppId = string.Empty;
	public static string chartboostAppSignature = string.Empty;
	public static string adcolonyAppId = string.Empty;
	public static string adcolonyZoneId = string.Empty;
	public static string moreAppsLink = string.Empty;
	public static string rateUsLink = string.Empty;


	/// <summary>
	/// The order matters: the key is written before it is read, so both lookups see NORSAZA rather
	/// than a value left in PlayerPrefs by an earlier run.
	/// </summary>
	void Awake ()
	{
		SetUserPreferences ("NORSAZA");
		SetAdIds (GetUserPreferences ());
		SetStoreLinks (GetUserPreferences ());
	}

	void SetUserPreferences (string _user)
	{
		PlayerPrefs.SetString ("UserPref", _user);
	}

	/// <summary>
	/// Returns an empty string when no key was ever saved, and both switches then match no case and
	/// change nothing.
	/// </summary>
	string GetUserPreferences ()
	{
		return PlayerPrefs.GetString ("UserPref", string.Empty);
	}

	/// <summary>
	/// Each case overwrites the same five shared statics, so a later call with another key replaces
	/// them. An unknown key matches no case and leaves every static as it was.
	/// </summary>
	void SetAdIds (string _userPref)
	{
		switch (_userPref) {
		case "SYTARA":
			{
				unityGameId = unityGameId_Android_SYTARA;
				admobBannerId = admobBannerId_Android_SYTARA;
				admobInterstitialId = admobInterstitialId_Android_SYTARA;
				chartboostAppId = chartboostAppId_Android_SYTARA;
				chartboostAppSignature = chartboostAppSignature_Android_SYTARA;
				break;
			}
		case "DORMENO":
			{
				unityGameId = unityGameId_Android_DORMENO;
				admobBannerId = admobBannerId_Android_DORMENO;
				admobInterstitialId = admobInterstitialId_Android_DORMENO;
				chartboostAppId = chartboostAppId_Android_DORMENO;
				chartboostAppSignature = chartboostAppSignature_Android_DORMENO;
				break;
			}
		case "NORSAZA":
			{
				unityGameId = unityGameId_Android_NORSAZA;
				admobBannerId = admobBannerId_Android_NORSAZA;
				admobInterstitialId = admobInterstitialId_Android_NORSAZA;
				chartboostAppId = chartboostAppId_Android_NORSAZA;
				chartboostAppSignature = chartboostAppSignature_Android_NORSAZA;
				adcolonyAppId = adcolonyAppId_Android_NORSAZA;
				adcolonyZoneId = adcolonyZoneId_Android_NORSAZA;
				break;
			}
		}
	}

	/// <summary>
	/// Uses the same key matching as SetAdIds, but for the two store links MainMenu opens. Each
	/// case sets both links, so the links never mix publishers.
	/// </summary>
	void SetStoreLinks (string _userPref)
	{
		switch (_userPref) {
		case "SYTARA":
			{
				moreAppsLink = moreAppsLink_Android_SYTARA;
				rateUsLink = rateUsLink_Android_SYTARA;
				break;
			}
		case "DORMENO":
			{
				moreAppsLink = moreAppsLink_Android_DORMENO;
				rateUsLink = rateUsLink_Android_DORMENO;
				break;
			}
		case "NORSAZA":
			{
				moreAppsLink = moreAppsLink_Android_NORSAZA;
				rateUsLink = rateUsLink_Android_NORSAZA;
				break;
			}
		}
	}

}
