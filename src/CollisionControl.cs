using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pauses a spline mover while a bus or traffic car is in its trigger and resumes it 5 s after the
/// last car leaves.
/// </summary>
public class CollisionControl : MonoBehaviour {

	int inside;

	void OnTriggerEnter (Collider collider) {

		if (collider.tag.Equals ("Bus") || collider.tag.Equals ("Traffic")) {

			inside++;
			StopAllCoroutines ();
			gameObject.GetComponent<SWS.splineMove> ().Pause(0);
		}
	}

	void OnTriggerExit (Collider collider) {

		if (collider.tag.Equals ("Bus") || collider.tag.Equals ("Traffic")) {
			
			// An entry stops the timer, so only the last car out starts a resume.
			if (--inside == 0)
				StartCoroutine (WaitForResume ());
		}
	}

	IEnumerator WaitForResume () {

		yield return new WaitForSeconds (5);
		gameObject.GetComponent<SWS.splineMove> ().Resume();
	}
}
