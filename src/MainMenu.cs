/*
 * Handles the main menu buttons. Play loads the next scene by build index, the more and rate
 * buttons open the links UserPreferences stores, and an ad reward adds 500 coins while this object
 * is enabled. Escape opens the exit panel and sets Time.timeScale to 0 until OnNo restores it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{

	public GameObject exitPanel;

	void OnEnable ()
	{
		AdsNetwork.IncentiveAdReward += GetCoinsReward;
	}

	void OnDisable ()
	{
		AdsNetwork.IncentiveAdReward -= GetCoinsReward;
	}

	// Use this for initialization
	void Start ()
	{
		iTween.PunchScale (GameObject.Find ("Play"), iTween.Hash ("x", -0.75f, "time", 2f, "loopType", iTween.LoopType.loop));
	}

	public void Update ()
	{
		// GetKey is true on every frame the key is held, and the activeSelf check lets the ad and
		// panel open only once until OnNo hides the panel.
		if (Input.GetKey (KeyCode.Escape)) {
			if (!exitPanel.activeSelf) {
				AdsNetwork.ShowNonIncentiveAd ("unity");
				exitPanel.SetActive (true);
				Time.timeScale = 0;
			}
		}

	}

	public void GetCoins ()
	{
		AdsNetwork.ShowIncentiveAd ("unity");
	}

	void GetCoinsReward ()
	{
		PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins", 0) + 500); // +500 coins
	}


	public void OnPlay ()
	{
		AdsNetwork.ShowNonIncentiveAd ("admob");
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex + 1);
	}

	public void OnMore ()
	{
		Application.OpenURL (UserPreferences.moreAppsLink);

	}

	public void OnRate ()
	{
		Application.OpenURL (UserPreferences.rateUsLink);
	}

	public void OnYes ()
	{
		Application.Quit ();
	}

	public void OnNo ()
	{
		exitPanel.SetActive (false);
		Time.timeScale = 1;
	}
}
