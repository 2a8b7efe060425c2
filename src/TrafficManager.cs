/*
 * Releases traffic vehicles and turns their children. Each trafficSet entry gets its own coroutine
 * that enables its vehicles one at a time: the first after 5 seconds and child i after 5(i+1)
 * seconds. Every vehicle needs an SWS.splineMove component. Each frame, every direct child of
 * every vehicle, shown or hidden, turns 90 degrees per second about its local x axis.
 */
using UnityEngine;
using System.Collections;

public class TrafficManager : MonoBehaviour
{
	public Transform[] trafficSet;

	// Use this for initialization
	void Start ()
	{
		for (int i = 0; i < trafficSet.Length; i++) {
			StartCoroutine (EnableVehicle (i));
		}
	}

	IEnumerator EnableVehicle (int setId)
	{
		for (int i = 0; i < trafficSet [setId].childCount; i++) {
			yield return new WaitForSeconds (5);
			trafficSet [setId].GetChild (i).GetComponent <SWS.splineMove> ().enabled = true;
			trafficSet [setId].GetChild (i).gameObject.SetActive (true);
		}
	}

	// Update is called once per frame
	void Update ()
	{
		RotateTires ();
	}

	void RotateTires ()
	{
		for (int i = 0; i < trafficSet.Length; i++) {
			for (int j = 0; j < trafficSet [i].childCount; j++) {
				for (int k = 0; k < trafficSet [i].GetChild (j).childCount; k++) {
					trafficSet [i].GetChild (j).GetChild (k).Rotate (new Vector3 (90 * Time.deltaTime, 0, 0));
				}
			}
		}
	}
}
