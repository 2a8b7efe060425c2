/*
 * Shows one of three UI variants chosen by the stored UserPref key: index 0, 1 and 2 go with
 * SYTARA, DORMENO and NORSAZA. An empty or unknown key leaves every element as the scene placed
 * it.
 */
using UnityEngine;

public class SetUI : MonoBehaviour
{
	public GameObject[] userUI;

	void Awake ()
	{
		switch (PlayerPrefs.GetString ("UserPref", string.Empty)) {
		case "SYTARA":
			{
				userUI [0].SetActive (true);
				userUI [1].SetActive (false);
				userUI [2].SetActive (false);
				break;
			}
		case "DORMENO":
			{
				userUI [0].SetActive (false);
				userUI [1].SetActive (true);
				userUI [2].SetActive (false);
				break;
			}
		case "NORSAZA":
			{
				userUI [0].SetActive (false);
				userUI [1].SetActive (false);
				userUI [2].SetActive (true);
				break;
			}
		}
	}
}
