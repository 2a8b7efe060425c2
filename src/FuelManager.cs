/*
 * Drains a fuel bar by shrinking its x scale step by step, and ends the run when the bar is empty
 * by showing an ad, freezing time and opening the fail panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FuelManager : MonoBehaviour {

	public RectTransform fuelBar;
	float fuelCapacity;
	public GameObject failPanel;
	public AudioClip fail;

	void Start () {
	
		SetFuelCapacity (PlayerPrefs.GetInt ("BusId", 0));
		StartCoroutine (ConsumeFuel ());
	}

	void SetFuelCapacity (int busId) {

		switch (busId) {
		
		case 1:
			// A larger capacity means smaller steps: bus 1 removes 1/70000 of the scale per step,
			// so a full bar needs 70000 steps of at least 0.01 s and at least one frame each.
			fuelCapacity = 70000f;
			break;

		case 2:
			fuelCapacity = 80000f;
			break;

		case 3:
			fuelCapacity = 90000f;
			break;

		default:
			break;
		}
	}

	IEnumerator ConsumeFuel () {

		yield return new WaitForSeconds (0.01f);

		// Continues while the scale is 0 or more, so the fail path runs only after the scale goes
		// negative.
		if (fuelBar.localScale.x >= 0) {
			fuelBar.localScale = new Vector3 (fuelBar.localScale.x - 1 / fuelCapacity, fuelBar.localScale.y, fuelBar.localScale.z);
			StartCoroutine (ConsumeFuel ());
		} else {
		
			AdsNetwork.ShowNonIncentiveAd ("admob");
			Time.timeScale = 0;
			failPanel.SetActive (true);
			GameObject.Find ("Main Camera").GetComponent<AudioSource> ().PlayOneShot (fail);
		}
	}
}
