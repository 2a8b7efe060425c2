using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pauses a spline mover while a bus or traffic car is in its trigger and resumes it 5 s after the
/// car leaves.
/// </summary>
public class CollisionControl : MonoBehaviour {

	void OnTriggerEnter (Collider collider) {

		if (collider.tag.Equals ("Bus") || collider.tag.Equals ("Traffic")) {

			gameObject.GetComponent<SWS.splineMove> ().Pause(0);
		}
	}

	void OnTriggerExit (Collider collider) {

		if (collider.tag.Equals ("Bus") || collider.tag.Equals ("Traffic")) {
			
			// Each exit starts its own timer, and an earlier timer still resumes even if another
			// vehicle has entered since.
			StartCoroutine (WaitForResume ());
		}
	}

	IEnumerator WaitForResume () {

		yield return new WaitForSeconds (5);
		gameObject.GetComponent<SWS.splineMove> ().Resume();
	}
}
