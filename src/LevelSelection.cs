/*
 * Runs the level-select screen from two PlayerPrefs integers: UnlockedLevels, set to 1 when
 * missing, and LevelId, the chosen level that TimeCounter reads. Each child of levels is a level
 * button whose child 1 marks it unreachable and whose child 0 marks it chosen. Ad coins are
 * credited only while this object is enabled.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour
{

	public Transform levels;
	public GameObject popup;


	int unlockedLevels;

	void OnEnable ()
	{
		AdsNetwork.IncentiveAdReward += GetCoinsReward;
	}

	void OnDisable ()
	{
		AdsNetwork.IncentiveAdReward -= GetCoinsReward;
	}

	void Start ()
	{
		if (PlayerPrefs.GetInt ("UnlockedLevels", 0).Equals (0)) {
			PlayerPrefs.SetInt ("UnlockedLevels", 1);
		}

		unlockedLevels = PlayerPrefs.GetInt ("UnlockedLevels", 0);
		SetCurrentLevel ();
	}

	/// <summary>
	/// With UnlockedLevels 3, children 0 to 2 lose their child 1 marker, child 2 shows its child 0
	/// and LevelId becomes 3, so levels needs at least that many children.
	/// </summary>
	void SetCurrentLevel ()
	{
		for (int i = 1; i <= unlockedLevels; i++) {
			levels.GetChild (i - 1).GetChild (1).gameObject.SetActive (false);
		}
		levels.GetChild (unlockedLevels - 1).GetChild (0).gameObject.SetActive (true);
		PlayerPrefs.SetInt ("LevelId", unlockedLevels);
	}


	public void GetCoins ()
	{
		AdsNetwork.ShowIncentiveAd ("unity");
	}

	void GetCoinsReward ()
	{
		PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins", 0) + 500); // +500 coins
	}


	/// <summary>
	/// A button's name must be its level number, since it is compared with the loop counter and
	/// passed to int.Parse. A marked button shows the popup instead, and the activeSelf check stops
	/// a second tap from starting another coroutine.
	/// </summary>
	public void OnLevel (GameObject levelNumber)
	{
		if (!levelNumber.transform.GetChild (1).gameObject.activeSelf) {
			for (int i = 1; i <= unlockedLevels; i++) {
				if (i.ToString () == levelNumber.name) {
					levelNumber.transform.GetChild (0).gameObject.SetActive (true);
				} else {
					levels.GetChild (i - 1).GetChild (0).gameObject.SetActive (false);
				}
			}
			PlayerPrefs.SetInt ("LevelId", int.Parse (levelNumber.name));
		} else {
			if (!popup.activeSelf) {
				StartCoroutine (ShowPopup ());
			}
		}
	}

	IEnumerator ShowPopup ()
	{
		popup.SetActive (true);
		yield return new WaitForSeconds (2);
		popup.SetActive (false);
	}

	public void OnSelect ()
	{
		AdsNetwork.ShowNonIncentiveAd ("chartboost");
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex + 1);
	}

	public void OnBack ()
	{
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex - 1);
	}
}
