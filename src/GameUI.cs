/*
 * Handles the in-game buttons for gear, throttle, brake, pause, resume, restart, next level, home
 * and rate. Throttle and brake are static fields holding -1, 0 or 1, set by the button handlers.
 * Pausing sets Time.timeScale to 0, and each handler that loads a scene first sets it back to 1,
 * because the time scale carries across scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameUI : MonoBehaviour {

	public Transform buses;
	Transform activeBus;

	int direction = 1;
	public static float acceleration = 0;
	public static float brake;

	public GameObject gear;
	public GameObject pausePanel;

	void OnEnable () {
		AdsNetwork.IncentiveAdReward += GetCoinsReward;
	}

	void OnDisable () {
		AdsNetwork.IncentiveAdReward -= GetCoinsReward;
	}

	void Start () {
	
		// Uses the same 1-based BusId to child index mapping as the other bus scripts.
		activeBus = buses.GetChild (PlayerPrefs.GetInt ("BusId", 0) - 1);
	}

	public void OnGear () {
	
		if(direction == 1){
			direction = -1;
			gear.GetComponent<Image> ().sprite = Resources.Load <Sprite> ("UI/" + PlayerPrefs.GetString("UserPref",string.Empty) + "/ReverseGear");
		} else {
			direction = 1;
			gear.GetComponent<Image> ().sprite = Resources.Load <Sprite> ("UI/" + PlayerPrefs.GetString("UserPref",string.Empty) + "/DriveGear");
		}
	}

	public void OnRaceDown () {

		// In reverse gear, pressing the throttle gives -1.
		if (direction == 1) {

			acceleration = 1;
		} else {

			acceleration = -1;
		}
	}

	public void OnRaceUp () {

		acceleration = 0;
	}

	public void OnBrakeDown () {
	
		brake = 1;
	}

	public void OnBrakeUp () {

		brake = 0;
	}

	public void OnPause () {

		Time.timeScale = 0;
		pausePanel.SetActive (true);
		// Disables the child third from the end of the active bus while paused; OnResume
		// re-enables the same child.
		activeBus.GetChild (activeBus.childCount - 3).gameObject.SetActive (false);
	}

	public void OnHome () {

		// An interstitial is shown only when leaving from the pause panel.
		if (pausePanel.activeSelf) {

			AdsNetwork.ShowNonIncentiveAd ("chartboost");
		}

		Time.timeScale = 1;
		// Build index 1 is the main menu.
		SceneManager.LoadScene (1);
	}

	public void OnResume () {

		Time.timeScale = 1;
		pausePanel.SetActive (false);
		activeBus.GetChild (activeBus.childCount - 3).gameObject.SetActive (true);
	}

	public void OnRestart () {

		if (pausePanel.activeSelf) {
		
			AdsNetwork.ShowNonIncentiveAd ("unity");
		}

		Time.timeScale = 1;
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex);
	}

	public void OnRate () {

		Application.OpenURL (UserPreferences.rateUsLink);
	}

	public void OnNext () {
	
		Time.timeScale = 1;
		// Advances LevelId by one and reloads the current scene.
		PlayerPrefs.SetInt ("LevelId", PlayerPrefs.GetInt ("LevelId", 0) + 1);
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex);
	}

	public void GetCoins () {

		AdsNetwork.ShowIncentiveAd ("unity");
	}

	/// <summary>
	/// Adds 500 coins without refreshing any label here.
	/// </summary>
	void GetCoinsReward () {

		PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins", 0) + 500);
	}
}
