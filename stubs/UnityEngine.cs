// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement,
// UnityEngine.AI): no rendering, physics or editor. It holds the objects of the loaded scene, calls the
// scripts' Awake, OnEnable, Start, Update, OnGUI and OnDisable by name as Unity does, and runs scenes,
// frames, scaled time, coroutines, invokes, PlayerPrefs and the few components the scripts touch.
// Host is the stand-in's own door for the start (example/) and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<Action> scenes = new List<Action> ();
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		static readonly List<Routine> routines = new List<Routine> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		internal static int scene = -1, pending = -1;
		internal static int frame;
		static bool loading;
		public static bool quit;
		public static readonly List<string> Said = new List<string> ();

		public static void AddScene (Action build) => scenes.Add (build);

		public static IEnumerable<GameObject> Objects => objects;

		public static void Say (string line)
		{
			Console.WriteLine (line);
			Said.Add (line);
		}

		public static void Hold (KeyCode key, bool held)
		{
			if (held) keys.Add (key); else keys.Remove (key);
		}

		/// <summary>Clears the scenes, prefs, time and the ad stand-ins, as at a fresh start.</summary>
		public static void Reset ()
		{
			Unload ();
			scenes.Clear ();
			keys.Clear ();
			Said.Clear ();
			scene = pending = -1;
			quit = false;
			PlayerPrefs.DeleteAll ();
			Time.timeScale = 1;
			Time.now = 0;
			Advertisements.Advertisement.Reset ();
			GoogleMobileAds.Api.InterstitialAd.Fill = true;
			StartApp.StartAppWrapper.Reset ();
			ChartboostSDK.Chartboost.Reset ();
			AdColony.Reset ();
		}

		/// <summary>One frame of step seconds; true when a scene was loaded at its end.</summary>
		public static bool Frame (float step)
		{
			frame++;
			Time.deltaTime = step * Time.timeScale;
			Time.now += Time.deltaTime;
			// Scripts woken by another's Start start in the same frame.
			List<Behaviour> fresh;
			while ((fresh = Live ().Where (b => !b.started).ToList ()).Count > 0)
				foreach (var b in fresh)
					if (b.live && !b.started) {
						b.started = true;
						Call (b, "Start");
					}
			foreach (var b in Live ())
				if (b.live && b.started) Call (b, "Update");
			foreach (var r in routines.ToList ()) {
				if (!routines.Contains (r)) continue;
				if (!r.owner.gameObject.activeInHierarchy) routines.Remove (r);
				else if (r.frame >= frame || Time.now < r.until - 1e-6) continue;
				else if (r.invoke == null) Step (r);
				else {
					r.until += r.rate;
					Call (r.owner, r.invoke);
				}
			}
			foreach (var b in Live ())
				if (b.live) Call (b, "OnGUI");
			if (pending < 0) return false;
			Unload ();
			scene = pending;
			pending = -1;
			loading = true;
			scenes [scene] ();
			loading = false;
			Say ("[Scene] " + scene);
			Changed (Behaviours (objects), new List<Behaviour> ());
			return true;
		}

		static void Unload ()
		{
			// Unloading calls only OnDisable. Unity also calls OnDestroy on every script of the
			// scene it unloads, which this stub never calls.
			foreach (var b in Live ()) Call (b, "OnDisable");
			objects.Clear ();
			routines.Clear ();
		}

		public static List<Behaviour> Live () => Behaviours (objects).Where (b => b.live).ToList ();

		internal static List<Behaviour> Behaviours (IEnumerable<GameObject> list) => list.SelectMany (o => o.components).OfType<Behaviour> ().ToList ();

		/// <summary>Wakes and enables, or disables, the behaviours whose state moved from was.</summary>
		internal static void Changed (List<Behaviour> all, List<Behaviour> was)
		{
			if (loading) return;
			foreach (var b in all) {
				if (b.gameObject.activeInHierarchy && !b.awoken) {
					b.awoken = true;
					Call (b, "Awake");
				}
				if (b.live && !was.Contains (b)) Call (b, "OnEnable");
				else if (!b.live && was.Contains (b)) Call (b, "OnDisable");
			}
		}

		/// <summary>Calls a script's method by name, as Unity and SendMessage do; a throw is printed.</summary>
		public static void Call (Component target, string name, params object[] args)
		{
			var key = (target.GetType (), name);
			if (!methods.TryGetValue (key, out var method))
				methods [key] = method = key.Item1.GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) return;
			try {
				method.Invoke (target, method.GetParameters ().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				Say ("[Exception] " + e.InnerException);
			}
		}

		internal static void Start (Routine r)
		{
			routines.Add (r);
			if (r.invoke == null) Step (r);
		}

		internal static void Cancel (MonoBehaviour owner) => routines.RemoveAll (r => r.owner == owner && r.invoke != null);

		internal static void Stop (MonoBehaviour owner) => routines.RemoveAll (r => r.owner == owner && r.invoke == null);

		static void Step (Routine r)
		{
			r.frame = frame;
			bool more = false;
			try {
				more = r.body.MoveNext ();
			} catch (Exception e) {
				Say ("[Exception] " + e);
			}
			if (more) r.until = Time.now + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
			else routines.Remove (r);
		}

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public string invoke;
			public double until;
			public float rate;
			public int frame;
		}
	}

	public class Object
	{
		public string name { get; set; }

		public static Object FindObjectOfType (Type type) =>
			Host.objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components).FirstOrDefault (type.IsInstanceOfType);
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		public Transform transform { get; }
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject (string name, params Type[] components)
		{
			this.name = name;
			// Of the component types passed in, only RectTransform is used, to choose the kind of
			// transform; Unity adds every listed component.
			transform = components.Contains (typeof (RectTransform)) ? new RectTransform () : new Transform ();
			transform.gameObject = this;
			this.components.Add (transform);
			Host.objects.Add (this);
		}

		/// <summary>
		/// Names are matched whole, so a path with a slash finds nothing here, while Unity's Find
		/// follows such a path through the hierarchy.
		/// </summary>
		public static GameObject Find (string name) => Host.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public T AddComponent<T> () where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add (component);
			if (component is Behaviour b) Host.Changed (new List<Behaviour> { b }, new List<Behaviour> ());
			return component;
		}

		internal IEnumerable<GameObject> Subtree () =>
			new [] { this }.Concat (transform.children.SelectMany (c => c.gameObject.Subtree ()));

		public void SetActive (bool value)
		{
			var all = Host.Behaviours (Subtree ());
			var was = all.Where (b => b.live).ToList ();
			activeSelf = value;
			Host.Changed (all, was);
		}

		public void SendMessage (string methodName, object value)
		{
			// A message with no receiving method is dropped silently; Unity's SendMessage logs an
			// error for it by default.
			foreach (var b in components.OfType<Behaviour> ().ToList ()) Host.Call (b, methodName, value);
		}
	}

	/// <summary>
	/// A component's name is its own field, null unless set, while in Unity it reads and writes its
	/// GameObject's name.
	/// </summary>
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T> () => gameObject.GetComponent<T> ();

		public T GetComponentInChildren<T> () =>
			gameObject.Subtree ().Where (o => o.activeInHierarchy).Select (o => o.GetComponent<T> ()).FirstOrDefault (c => c != null);
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		/// <summary>
		/// Position is a plain field, not tied to the parent: moving a parent leaves its children
		/// where they were, unlike Unity, where children move with their parent.
		/// </summary>
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		public Transform parent {
			get => parentTransform;
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		public int childCount => children.Count;

		public Transform GetChild (int index) => children [index];

		public int GetSiblingIndex () => parentTransform == null ? 0 : parentTransform.children.IndexOf (this);

		public void Rotate (Vector3 eulers) => rotation = rotation * Quaternion.Euler (eulers.x, eulers.y, eulers.z);
	}

	public class RectTransform : Transform
	{
	}

	public class Behaviour : Component
	{
		bool on = true;
		internal bool awoken, started;
		internal bool live => on && gameObject.activeInHierarchy;

		public bool enabled {
			get => on;
			set {
				var was = live ? new List<Behaviour> { this } : new List<Behaviour> ();
				on = value;
				Host.Changed (new List<Behaviour> { this }, was);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine (IEnumerator routine) => Host.Start (new Host.Routine { owner = this, body = routine });

		public void StopAllCoroutines () => Host.Stop (this);

		public void InvokeRepeating (string methodName, float time, float repeatRate) =>
			Host.Start (new Host.Routine { owner = this, invoke = methodName, until = Time.now + time, rate = repeatRate });

		public void CancelInvoke () => Host.Cancel (this);
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		public static float timeScale = 1, deltaTime;
		internal static double now;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory for the run; Unity keeps PlayerPrefs between runs.
		/// </summary>
		static readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public static int GetInt (string key, int defaultValue = 0) => values.TryGetValue (key, out var v) && v is int i ? i : defaultValue;

		public static void SetInt (string key, int value) => values [key] = value;

		public static string GetString (string key, string defaultValue = "") => values.TryGetValue (key, out var v) && v is string s ? s : defaultValue;

		public static void SetString (string key, string value) => values [key] = value;

		public static void DeleteAll () => values.Clear ();
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKey (KeyCode key) => Host.keys.Contains (key);
	}

	public static class Application
	{
		public static void OpenURL (string url) => Host.Say ("[OpenURL] " + url);

		public static void Quit ()
		{
			// Quitting only sets a flag that the caller reads, where Unity closes a built player.
			Host.Say ("[Quit]");
			Host.quit = true;
		}
	}

	public static class Resources
	{
		/// <summary>The file under Resources/ beside the build named path, with any extension.</summary>
		public static T Load<T> (string path) where T : Object, new()
		{
			// Looks for a loose file in a Resources folder beside the program and returns an empty
			// object carrying only its name; Unity loads the asset packed into the build.
			var folder = Path.Combine (AppContext.BaseDirectory, "Resources", Path.GetDirectoryName (path));
			if (!Directory.Exists (folder) || Directory.GetFiles (folder, Path.GetFileName (path) + ".*").Length == 0) return null;
			return new T { name = Path.GetFileName (path) };
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up => new Vector3 (0, 1, 0);

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);

		public static Vector3 operator - (Vector3 a) => new Vector3 (-a.x, -a.y, -a.z);

		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);

		public static float Distance (Vector3 a, Vector3 b) => (float)Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			float distance = Distance (current, target);
			return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion (0, 0, 0, 1);

		/// <summary>Turns about z, then x, then y, in degrees.</summary>
		public static Quaternion Euler (float x, float y, float z) => Axis (y, 0, 1, 0) * Axis (x, 1, 0, 0) * Axis (z, 0, 0, 1);

		static Quaternion Axis (float degrees, float ax, float ay, float az)
		{
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin (half);
			return new Quaternion (ax * s, ay * s, az * s, (float)Math.Cos (half));
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public class Texture : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class Material
	{
		public Texture mainTexture;
	}

	public class MeshRenderer : Component
	{
		public Material material = new Material ();
	}

	public class AudioSource : Component
	{
		public void PlayOneShot (AudioClip clip) => Host.Say ("[Audio] " + clip.name);
	}

	public class Animation : Component
	{
		string playing;

		public void CrossFade (string animation) => playing = animation;

		/// <summary>
		/// After CrossFade, an animation counts as playing until another one is faded in, while in
		/// Unity IsPlaying turns false when a non-looping clip ends.
		/// </summary>
		public bool IsPlaying (string animation) => playing == animation;
	}

	public class Canvas : Behaviour
	{
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
	}
}

namespace UnityEngine.UI
{
	/// <summary>
	/// Text and Image derive straight from Component here, so they have no enabled flag; in Unity
	/// both are behaviours that can be enabled and disabled.
	/// </summary>
	public class Text : Component
	{
		public string text = string.Empty;
	}

	public class Image : Component
	{
		public Sprite sprite;
		public float fillAmount = 1;
		public Color color = new Color (1, 1, 1, 1);
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
	}

	public static class SceneManager
	{
		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadScene (int sceneBuildIndex) => Host.pending = sceneBuildIndex;

		public static Scene GetActiveScene () => new Scene { buildIndex = Host.scene };
	}
}

namespace UnityEngine.AI
{
	/// <summary>Finds its path in the frame after SetDestination (pathPending and no remaining distance
	/// until then), then walks straight to its destination at its speed each frame.</summary>
	public class NavMeshAgent : MonoBehaviour
	{
		public float speed = 3.5f;
		Vector3? destination;
		int asked;

		public bool pathPending => asked == Host.frame;

		public float remainingDistance => destination == null || pathPending ? 0 : Vector3.Distance (transform.position, destination.Value);

		public bool SetDestination (Vector3 target)
		{
			destination = target;
			asked = Host.frame;
			return true;
		}

		void Update ()
		{
			if (destination != null && !pathPending) transform.position = Vector3.MoveTowards (transform.position, destination.Value, speed * Time.deltaTime);
		}
	}
}
