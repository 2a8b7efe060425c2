/*
 * Counts a level's time limit down once per second in the time label. Start sets the limit from
 * LevelId, parses it back out of the label and then schedules StartCountDown. At 0:00 it stops the
 * countdown, pauses the game, shows failPanel and plays the fail clip on the Main Camera's
 * AudioSource.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TimeCounter : MonoBehaviour
{

	public Text time;
	int minutes, seconds;
	public GameObject failPanel;
	public AudioClip fail;

	void Start ()
	{
		SetLevelTime (PlayerPrefs.GetInt ("LevelId", 0));
		minutes = int.Parse (time.text.Split (new char[]{ ':' }) [0]); // Retreving game time of thhe level
		seconds = int.Parse (time.text.Split (new char[]{ ':' }) [1]); // Retreving game time of thhe level
		InvokeRepeating ("StartCountDown", 1, 1);
	}

	void StartCountDown ()
	{
		// The countdown borrows a minute when seconds reach zero. From 2:00, seconds become 60 and
		// minutes 1, then the decrement gives 1:59. A value of 5 seconds is padded to 1:05.
		if (seconds == 0) {
			seconds = 60;
			minutes = minutes - 1;
		}
		seconds = seconds - 1;
		if (seconds.ToString ().Length == 1) {
			time.text = minutes.ToString () + ":0" + seconds.ToString (); // Show time in UI
		} else {
			time.text = minutes.ToString () + ":" + seconds.ToString (); // Show time in UI
		}

		if (time.text.Equals ("0:00")) {
			CancelInvoke ();
			AdsNetwork.ShowNonIncentiveAd ("admob");
			Time.timeScale=0;
			failPanel.SetActive (true);
			GameObject.Find ("Main Camera").GetComponent<AudioSource> ().PlayOneShot (fail);
		}
	}

	void SetLevelTime (int levelId)
	{
		// An id with no case, including 0 when LevelId is missing, leaves the scene's text, which
		// must still read minutes:seconds for Start to parse.
		switch (levelId) {
		case 1:
			time.text = "2:00";
			break;
		case 2:
			time.text = "4:00";
			break;
		case 3:
			time.text = "6:00";
			break;
		case 4:
			time.text = "6:00";
			break;
		case 5:
			time.text = "8:00";
			break;
		case 6:
			time.text = "8:00";
			break;
		case 7:
			time.text = "8:00";
			break;
		case 8:
			time.text = "8:00";
			break;
		case 9:
			time.text = "12:00";
			break;
		case 10:
			time.text = "6:00";
			break;
		case 12:
			time.text = "10:00";
			break;
		case 11:
			time.text = "8:00";
			break;
		default:
			break;
		}
	}
}
