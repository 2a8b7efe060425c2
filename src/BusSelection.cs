/*
 * Drives the bus selection menu: it shows the coin total, steps through three buses with arrow
 * buttons, shows each bus's stat bars and price, and unlocks buses for coins. Lock state is kept
 * in PlayerPrefs as "Bus1" to "Bus3" strings and the chosen bus as BusId. BusId is written only
 * when the shown bus is unlocked, so leaving on a locked bus keeps the last unlocked choice.
 * Rewarded ads add coins through the AdsNetwork reward event, which is subscribed only while this
 * component is enabled.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BusSelection : MonoBehaviour {

	public Text coins;
	public Transform buses;
	public Texture[] busTextures;

	public Image speed;
	public Image power;
	public Image fuel;

	public GameObject busPrice;
	public GameObject busUnlock;
	public GameObject popup1;
	public GameObject popup2;

	int selectedBus;

	void OnEnable () {

		AdsNetwork.IncentiveAdReward += GetCoinsReward;
	}

	void OnDisable () {

		AdsNetwork.IncentiveAdReward -= GetCoinsReward;
	}

	/// <summary>
	/// Bus 1 is unlocked and BusId defaults to 1 on first launch, so the 1-based selectedBus is at
	/// least 1 here.
	/// </summary>
	void Start () {

		SetTotalCoins ();

		if(PlayerPrefs.GetString("Bus1","Locked").Equals("Locked")){
			PlayerPrefs.SetString("Bus1","Unlocked");
		}

		if (PlayerPrefs.GetInt ("BusId", 0).Equals (0)) {
			PlayerPrefs.SetInt ("BusId", 1);
		}

		selectedBus = PlayerPrefs.GetInt ("BusId", 0);
		SetBusTextures (PlayerPrefs.GetString("UserPref",string.Empty));
		SetBusCamera (PlayerPrefs.GetString("UserPref",string.Empty));
		EnableSelectedBus ();
	}

	void SetTotalCoins () {

		coins.text = PlayerPrefs.GetInt ("Coins", 0).ToString ();
	}

	void SetBusTextures (string _userPref) {

		switch (_userPref) {

		case "SYTARA":
			buses.GetChild (0).GetComponent<MeshRenderer> ().material.mainTexture = busTextures [0];
			buses.GetChild (1).GetComponent<MeshRenderer> ().material.mainTexture = busTextures [3];
			buses.GetChild (2).GetComponent<MeshRenderer> ().material.mainTexture = busTextures [6];
			break;

		case "DORMENO":
			buses.GetChild (0).GetComponent<MeshRenderer> ().material.mainTexture = busTextures [1];
			buses.GetChild (1).GetComponent<MeshRenderer> ().material.mainTexture = busTextures [4];
			buses.GetChild (2).GetComponent<MeshRenderer> ().material.mainTexture = busTextures [7];
			break;

		case "NORSAZA":
			buses.GetChild (0).GetComponent<MeshRenderer> ().material.mainTexture = busTextures [2];
			buses.GetChild (1).GetComponent<MeshRenderer> ().material.mainTexture = busTextures [5];
			buses.GetChild (2).GetComponent<MeshRenderer> ().material.mainTexture = busTextures [8];
			break;
		}
	}

	/// <summary>
	/// Moves the scene object named "Main Camera" to a fixed position for each UserPref value; an
	/// unknown value leaves it where it is.
	/// </summary>
	void SetBusCamera (string _userPref) {

		switch (_userPref) {

		case "SYTARA":
			GameObject.Find ("Main Camera").transform.position = new Vector3 (-4, 1, -18);
			break;

		case "DORMENO":
			GameObject.Find ("Main Camera").transform.position = new Vector3 (-6, 1.5f, -18);
			break;

		case "NORSAZA":
			GameObject.Find ("Main Camera").transform.position = new Vector3 (-7.5f, 1.5f, -20);
			break;
		}
	}

	/// <summary>
	/// Activates the bus at selectedBus and fills its stats. An unlocked bus is saved as BusId and
	/// the price and unlock UI are hidden; for a locked bus they are shown.
	/// </summary>
	void EnableSelectedBus () {

		buses.GetChild (selectedBus - 1).gameObject.SetActive (true);
		SetBusProperties (selectedBus);

		if(PlayerPrefs.GetString("Bus" + selectedBus,"Locked").Equals("Unlocked")){
			PlayerPrefs.SetInt ("BusId", selectedBus);
			busPrice.SetActive (false);
			busUnlock.SetActive (false);
		} else {
			busPrice.SetActive (true);
			busUnlock.SetActive (true);
		}
	}

	/// <summary>
	/// The price written here is the text OnUnlock later parses; for example, bus 3 sets "100000".
	/// </summary>
	void SetBusProperties (int carId) {

		switch (carId) {

		case 1:
			speed.fillAmount = 0.6f;
			power.fillAmount = 0.7f;
			fuel.fillAmount = 0.5f;
			busPrice.transform.GetChild (0).GetComponent<Text> ().text = "0";
			break;

		case 2:
			speed.fillAmount = 0.7f;
			power.fillAmount = 0.8f;
			fuel.fillAmount = 0.6f;
			busPrice.transform.GetChild (0).GetComponent<Text> ().text = "50000";
			break;

		case 3:
			speed.fillAmount = 0.8f;
			power.fillAmount = 0.9f;
			fuel.fillAmount = 0.7f;
			busPrice.transform.GetChild (0).GetComponent<Text> ().text = "100000";
			break;
		}
	}

	public void GetCoins () {

		AdsNetwork.ShowIncentiveAd ("unity");
	}

	/// <summary>
	/// Adds 500 coins per finished rewarded video and refreshes the label.
	/// </summary>
	void GetCoinsReward () {

		PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins", 0) + 500);
		SetTotalCoins ();
	}

	/// <summary>
	/// Hides the previously shown bus before enabling the new one; for example, going from 1 to 2
	/// hides child 0. At bus 3 the index stays and child 1 is hidden, which is already inactive.
	/// </summary>
	public void OnRightArrow () {

		if (selectedBus < 3) {
			selectedBus++;
		}
			
		buses.GetChild (selectedBus - 2).gameObject.SetActive (false);
		EnableSelectedBus ();
	}

	/// <summary>
	/// Going from 2 to 1 hides child 1. At bus 1 the index stays and child 1 is hidden again, which
	/// is already inactive.
	/// </summary>
	public void OnLeftArrow () {

		if (selectedBus > 1) {
			selectedBus--;
		}
			
		buses.GetChild (selectedBus).gameObject.SetActive (false);
		EnableSelectedBus ();
	}

	/// <summary>
	/// Compares the coin label with the price label, both parsed as integers; for example, 60000
	/// coins against a 50000 price leaves 10000 and marks the bus unlocked. Each popup shows for 2
	/// s and is not restarted while it is still visible.
	/// </summary>
	public void OnUnlock () {
		
		if (int.Parse (coins.text) >= int.Parse (busPrice.transform.GetChild (0).GetComponent<Text> ().text)) {

			PlayerPrefs.SetInt ("Coins", int.Parse (coins.text) - int.Parse (busPrice.transform.GetChild (0).GetComponent<Text> ().text));
			SetTotalCoins ();
			PlayerPrefs.SetString ("Bus" + selectedBus, "Unlocked");
			EnableSelectedBus ();

			if (!popup1.activeSelf) {
				StartCoroutine (ShowPopup (popup1));
			}
		} else {

			if (!popup2.activeSelf) {
				StartCoroutine (ShowPopup (popup2));
			}
		}
	}

	IEnumerator ShowPopup (GameObject _gameObject) {
		
		_gameObject.SetActive (true);
		yield return new WaitForSeconds (2);
		_gameObject.SetActive (false);
	}

	/// <summary>
	/// Relies on build order: selecting loads the next build index, and going back loads the
	/// previous one.
	/// </summary>
	public void OnSelect () {

		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex + 1);
	}

	public void OnBack () {

		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex - 1);
	}
}
