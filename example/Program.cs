// The start: does Unity's part on the engine stand-in. It loads scene 0, runs 60 frames a second of
// game time and plays the commands typed on standard input, one a line (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
	const float FrameTime = 1f / 60;

	public static void Main ()
	{
		Start ();
		string line;
		while (!Host.quit && (line = Console.ReadLine ()) != null) Run (line);
	}

	public static void Start ()
	{
		Scenes.Register ();
		SceneManager.LoadScene (0);
		Frame ();
	}

	/// <summary>One frame, and one more when a scene was loaded, so that its scripts have started.</summary>
	static void Frame ()
	{
		if (Host.Frame (FrameTime)) Host.Frame (FrameTime);
	}

	public static void Run (string line)
	{
		// Runs of spaces count as one split, so a blank or all-space line gives no words and does
		// nothing.
		var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		// The second word names the target, looked up with GameObject.Find; it stays null when
		// there is one word or no match.
		var target = words.Length > 1 ? GameObject.Find (words [1]) : null;
		switch (words [0]) {
		case "wait":
			// Seconds are parsed with the invariant culture and rounded to whole 1/60 s frames:
			// wait 2.5 runs 150 frames, and wait 0.01 gives 0.6, which rounds to 1; a quit stops
			// the wait early.
			for (var frames = Math.Round (double.Parse (words [1], CultureInfo.InvariantCulture) / FrameTime); frames > 0 && !Host.quit; frames--) Frame ();
			return;
		case "show":
			Console.WriteLine ("Scene " + SceneManager.GetActiveScene ().buildIndex + ", timeScale " + Time.timeScale);
			foreach (var root in Host.Objects.Where (o => o.transform.parent == null).ToList ()) Show (root, 0);
			return;
		case "key":
			if (!Enum.TryParse (words [1], out KeyCode key)) {
				Console.WriteLine ("Unknown key: " + words [1]);
				return;
			}
			// The key is held for exactly one frame, then let go.
			Host.Hold (key, true);
			Frame ();
			Host.Hold (key, false);
			return;
		case "hit":
		case "enter":
		case "exit":
			if (target == null) {
				Console.WriteLine ("No active object: " + words [1]);
				return;
			}
			if (words [0] == "hit") target.SendMessage ("OnCollisionEnter", new Collision ());
			else {
				// The other collider sits on a new object named and tagged by the third word. It
				// is set inactive, so Find and the show listing pass over it.
				var other = new GameObject (words [2]) { tag = words [2] };
				other.SetActive (false);
				target.SendMessage (words [0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", other.AddComponent<Collider> ());
			}
			break;
		default:
			// Any other first word names a handler. The first live script whose own type declares
			// a public instance method of that name is chosen, and the method is called with the
			// target, which may be null.
			var script = Host.Live ().FirstOrDefault (b => Handler (b, words [0]) != null);
			if (script == null) {
				Console.WriteLine ("Unknown handler: " + words [0]);
				return;
			}
			Host.Call (script, words [0], target);
			break;
		}
		Frame ();
	}

	static MethodInfo Handler (Behaviour script, string name) =>
		script.GetType ().GetMethod (name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);

	static void Show (GameObject o, int depth)
	{
		// An inactive object is left out, together with its whole subtree.
		if (!o.activeSelf) return;
		var line = new string (' ', 2 * depth) + o.name;
		var text = o.GetComponent<Text> ();
		if (text != null) line += " \"" + text.text + "\"";
		var image = o.GetComponent<Image> ();
		if (image != null) line += " fill " + image.fillAmount + " sprite " + (image.sprite?.name ?? "none");
		var mover = o.GetComponent<SWS.splineMove> ();
		if (mover != null) line += mover.isPaused ? " paused" : " moving";
		if (o.transform is RectTransform bar) line += " scale " + bar.localScale.x;
		Console.WriteLine (line);
		for (int i = 0; i < o.transform.childCount; i++) Show (o.transform.GetChild (i).gameObject, depth + 1);
	}
}
