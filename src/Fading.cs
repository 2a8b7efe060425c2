/*
 * Fades a UI Image's alpha up or down in steps of 0.05, one step per coroutine pass, so a full
 * fade from 0 to 1 takes about 20 passes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Fading : MonoBehaviour {

	public Image image;
	
	public void FadeOut () {

		StartCoroutine (StartFadingOut ());
	}

	public void FadeIn () {

		StartCoroutine (StartFadingIn ());
	}

	/// <summary>
	/// Each pass starts a new coroutine for the next step and stops once alpha is 1 or more;
	/// WaitForSeconds(0) puts at least a frame between steps.
	/// </summary>
	IEnumerator StartFadingOut () {

		yield return new WaitForSeconds(0);
		image.color = new Color (image.color.r, image.color.g, image.color.b, image.color.a + 0.05f);

		if (image.color.a < 1f) {
			StartCoroutine (StartFadingOut ());
		}
	}

	IEnumerator StartFadingIn () {

		yield return new WaitForSeconds(0);
		image.color = new Color (image.color.r, image.color.g, image.color.b, image.color.a - 0.05f);

		if (image.color.a > 0f) {
			StartCoroutine (StartFadingIn ());
		}
	}
}
