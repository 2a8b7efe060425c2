// The game's five scenes in build order, each built as Unity would load it: only the objects, names,
// children, components and Inspector fields that the scripts look up, in the order they index them.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Registration order is the build index: splash 0, main menu 1, level selection 2, bus
	/// selection 3 and driving 4, so Game's LoadScene (0) opens the splash.
	/// </summary>
	public static void Register ()
	{
		Host.AddScene (Splash);
		Host.AddScene (MainMenuScene);
		Host.AddScene (LevelSelectionScene);
		Host.AddScene (BusSelectionScene);
		Host.AddScene (Driving);
	}

	/// <summary>
	/// A null parent gives a root object. The type list goes to the GameObject constructor, which
	/// uses only RectTransform, to choose the kind of transform.
	/// </summary>
	static GameObject Child (string name, GameObject parent, bool active = true, params Type[] components)
	{
		var child = new GameObject (name, components);
		child.transform.parent = parent?.transform;
		child.SetActive (active);
		return child;
	}

	/// <summary>
	/// Makes an active child and returns its new T component, not the object.
	/// </summary>
	static T ChildWith<T> (string name, GameObject parent) where T : Component, new() => Child (name, parent).AddComponent<T> ();

	static void PublisherUI ()
	{
		var setUI = new GameObject ("Publisher UI").AddComponent<SetUI> ();
		// The three children are made in the order listed, so userUI [0] to [2] follow that order.
		setUI.userUI = new [] { "SYTARA", "DORMENO", "NORSAZA" }.Select (p => Child ("UI " + p, setUI.gameObject)).ToArray ();
	}

	/// <summary>
	/// Each call makes a new array of textures named Bus texture 1 to 9, so the two scenes that use
	/// it do not share them.
	/// </summary>
	static Texture[] BusTextures () => Enumerable.Range (1, 9).Select (i => new Texture { name = "Bus texture " + i }).ToArray ();

	static void Splash ()
	{
		var splash = new GameObject ("Splash");
		splash.AddComponent<UserPreferences> ();
		splash.AddComponent<AdsNetwork> ();
		splash.AddComponent<Loading> ();
	}

	static void MainMenuScene ()
	{
		new GameObject ("Play");
		// Built inactive at the root and handed to MainMenu through exitPanel.
		var exitPanel = Child ("Exit Panel", null, false);
		PublisherUI ();
		new GameObject ("Main Menu").AddComponent<MainMenu> ().exitPanel = exitPanel;
	}

	static void LevelSelectionScene ()
	{
		var levels = new GameObject ("Levels");
		// Twelve level children are named 1 to 12. Each has an inactive Selected as child 0 and an
		// active Lock as child 1.
		for (int i = 1; i <= 12; i++) {
			var level = Child (i.ToString (), levels);
			Child ("Selected", level, false);
			Child ("Lock", level);
		}
		var selection = new GameObject ("Level Selection").AddComponent<LevelSelection> ();
		selection.levels = levels.transform;
		selection.popup = Child ("Popup", null, false);
		PublisherUI ();
	}

	static void BusSelectionScene ()
	{
		new GameObject ("Main Camera");
		var buses = new GameObject ("Buses");
		// Bus1 to Bus3 start inactive, each with a MeshRenderer, under Buses, whose transform the
		// selection script receives.
		for (int i = 1; i <= 3; i++) Child ("Bus" + i, buses, false).AddComponent<MeshRenderer> ();
		var selection = new GameObject ("Bus Selection").AddComponent<BusSelection> ();
		selection.buses = buses.transform;
		selection.busTextures = BusTextures ();
		selection.coins = ChildWith<Text> ("Coins", null);
		selection.speed = ChildWith<Image> ("Speed", null);
		selection.power = ChildWith<Image> ("Power", null);
		selection.fuel = ChildWith<Image> ("Fuel", null);
		selection.busPrice = Child ("Price", null);
		ChildWith<Text> ("Price Text", selection.busPrice);
		selection.busUnlock = Child ("Unlock", null);
		selection.popup1 = Child ("Popup1", null, false);
		selection.popup2 = Child ("Popup2", null, false);
		PublisherUI ();
	}

	static void Driving ()
	{
		var camera = new GameObject ("Main Camera");
		camera.AddComponent<AudioSource> ();
		var win = new AudioClip { name = "Win" };
		var fail = new AudioClip { name = "Fail" };

		var busManager = new GameObject ("Bus Manager").AddComponent<BusManager> ();
		busManager.busTextures = BusTextures ();
		busManager.vehicleCameraController = camera.AddComponent<EVP.VehicleCameraController> ();
		busManager.biMiniMap = new GameObject ("MiniMap").AddComponent<bl_MiniMap> ();
		busManager.biMMCompass = new GameObject ("Compass").AddComponent<bl_MMCompass> ();
		for (int i = 1; i <= 3; i++) {
			// Each bus starts inactive and tagged Bus. Its HealthManager shares the fail clip with
			// the fuel and time scripts, and its children are Engine Sound, then Body.
			var bus = Child ("Bus" + i, busManager.gameObject, false);
			bus.tag = "Bus";
			bus.AddComponent<MeshRenderer> ();
			bus.AddComponent<HealthManager> ().fail = fail;
			// With the target spot as the bus's last child, OnPause hides the engine sound.
			Child ("Engine Sound", bus);
			Child ("Body", bus);
		}
		// Target Spot comes after the three buses under Bus Manager, at x = 2. Every passenger
		// walks to it.
		var spot = Child ("Target Spot", busManager.gameObject);
		spot.transform.position = new Vector3 (2, 0, 0);

		var canvas = new GameObject ("Canvas");
		canvas.AddComponent<Canvas> ();
		var time = ChildWith<Text> ("Text", Child ("TimeBar", canvas));
		time.text = "2:00";
		ChildWith<Text> ("Text", Child ("HitsBar", canvas)).text = "X10";
		// Asking for RectTransform makes this transform one, which the cast when
		// fuelManager.fuelBar is set needs; a plain Transform would throw there.
		var fuelBar = Child ("FuelBar", canvas, true, typeof (RectTransform));
		var gear = ChildWith<Image> ("Gear", canvas);
		var fader = ChildWith<Image> ("Fader", canvas);
		// Alpha 0 makes the fader start fully clear, and Fading gets the same Image it sits on.
		fader.color = new Color (0, 0, 0, 0);
		fader.gameObject.AddComponent<Fading> ().image = fader;
		var winPanel = Child ("Win Panel", canvas, false);
		Child ("Title", winPanel);
		// Each of the four rows gets one Text child named Text, in this order, after Title.
		foreach (var row in new [] { "Time Left", "Time Reward", "Level Reward", "Total" })
			ChildWith<Text> ("Text", Child (row, winPanel));
		var failPanel = Child ("Fail Panel", canvas, false);
		var pausePanel = Child ("Pause Panel", canvas, false);

		var gameUI = new GameObject ("Game UI").AddComponent<GameUI> ();
		gameUI.buses = busManager.transform;
		gameUI.gear = gear.gameObject;
		gameUI.pausePanel = pausePanel;
		// FuelManager and TimeCounter sit on the Game UI object and share the fail panel and the
		// fail clip.
		var fuelManager = gameUI.gameObject.AddComponent<FuelManager> ();
		fuelManager.fuelBar = (RectTransform)fuelBar.transform;
		fuelManager.failPanel = failPanel;
		fuelManager.fail = fail;
		var timeCounter = gameUI.gameObject.AddComponent<TimeCounter> ();
		timeCounter.time = time;
		timeCounter.failPanel = failPanel;
		timeCounter.fail = fail;

		var levelManager = new GameObject ("Levels").AddComponent<LevelManager> ();
		levelManager.win = win;
		for (int i = 1; i <= 12; i++) {
			var level = Child ("Level" + i, levelManager.gameObject, false);
			for (int j = 1; j <= 2; j++) {
				// Levels and passengers start inactive. Passenger 1 stands at z = 3 and passenger
				// 2 at z = 6, so at speed 1.5 they reach the spot at (2, 0, 0) after about 2 and 4
				// seconds of scaled time.
				var passenger = Child ("Passenger" + j, level, false);
				passenger.transform.position = new Vector3 (2, 0, 3 * j);
				passenger.AddComponent<NavMeshAgent> ().speed = 1.5f;
				passenger.AddComponent<Animation> ();
				passenger.AddComponent<CivilianWalk> ().moveTowards = spot.transform;
			}
		}

		var trafficManager = new GameObject ("Traffic").AddComponent<TrafficManager> ();
		trafficManager.trafficSet = new [] { "Traffic A", "Traffic B" }.Select (name => {
			var set = Child (name, trafficManager.gameObject);
			for (int i = 1; i <= 2; i++) {
				// Each set holds two inactive cars tagged Traffic and named after the set, such as
				// Traffic A Car1. Each car has a disabled splineMove and four Tire children.
				var car = Child (name + " Car" + i, set, false);
				car.tag = "Traffic";
				car.AddComponent<SWS.splineMove> ().enabled = false;
				for (int k = 1; k <= 4; k++) Child ("Tire", car);
			}
			return set.transform;
		}).ToArray ();

		var crossing = new GameObject ("Crossing");
		crossing.AddComponent<SWS.splineMove> ();
		crossing.AddComponent<CollisionControl> ();
		new GameObject ("Arrow").AddComponent<RotateObject> ();
		PublisherUI ();
	}
}
