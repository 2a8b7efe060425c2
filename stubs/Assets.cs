// Stand-ins for the bought assets that the scripts call: EVP's vehicle camera, the minimap and its
// compass (bl_MiniMap, bl_MMCompass), iTween's punch tween and SWS's spline mover. The camera, map and
// compass only hold what they are handed; iTween punches the scale and back; splineMove does not move
// along a path, it only knows whether it is paused.
using System;
using System.Collections;
using UnityEngine;

namespace EVP
{
	public class VehicleCameraController : MonoBehaviour
	{
		public Transform target;
	}
}

public class bl_MiniMap : MonoBehaviour
{
	public GameObject m_Target;
}

public class bl_MMCompass : MonoBehaviour
{
	public Transform Target;
}

public class iTween : MonoBehaviour
{
	public enum LoopType { none, loop, pingPong }

	Vector3 amount, start;
	float time, elapsed;
	bool loop;

	public static Hashtable Hash (params object[] args)
	{
		var table = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2) table [args [i]] = args [i + 1];
		return table;
	}

	public static void PunchScale (GameObject target, Hashtable args)
	{
		var tween = target.AddComponent<iTween> ();
		tween.amount = new Vector3 (Get (args, "x", 0), Get (args, "y", 0), Get (args, "z", 0));
		tween.time = Get (args, "time", 1);
		tween.loop = Equals (args ["loopType"], LoopType.loop);
		tween.start = target.transform.localScale;
	}

	static float Get (Hashtable args, string key, float otherwise) => args [key] is float value ? value : otherwise;

	void Update ()
	{
		elapsed += Time.deltaTime;
		if (elapsed >= time) {
			elapsed = loop ? elapsed - time : time;
		}
		float t = elapsed / time;
		transform.localScale = start + amount * ((float)Math.Sin (t * Math.PI * 4) * (1 - t));
	}
}

namespace SWS
{
	public class splineMove : MonoBehaviour
	{
		public bool isPaused;

		/// <summary>Holds the move for seconds, or until Resume when 0.</summary>
		public void Pause (float seconds = 0f)
		{
			isPaused = true;
			if (seconds > 0) StartCoroutine (ResumeAfter (seconds));
		}

		public void Resume ()
		{
			isPaused = false;
		}

		IEnumerator ResumeAfter (float seconds)
		{
			yield return new WaitForSeconds (seconds);
			Resume ();
		}
	}
}
