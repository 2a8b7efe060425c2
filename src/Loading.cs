/*
 * Waits three seconds after Start, then loads the next scene by build index, so build order
 * decides what follows.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		StartCoroutine (WaitForNextScene (3f));
	}

	IEnumerator WaitForNextScene (float waitTime)
	{
		yield return new WaitForSeconds (waitTime);
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex + 1);
	}
}
