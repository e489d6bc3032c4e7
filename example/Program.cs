// The start: does the Unity engine's part for the scripts of src/. It builds each scene's objects
// in code, runs Awake, Start and the frames, and hands on touches, clicks and collisions that it
// reads as commands from standard input. It builds no scene file and draws nothing.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Reads commands from standard input until input ends or a command sets Application.quit. Each
/// command drives the scenes that Build makes and the frames that Send runs.
/// </summary>
public static class Program
{
	/// <summary>
	/// The index into this array is the value saved under the "Car" pref. BuildMenu gives car i an
	/// unlock number of 5 * i, so Mustang at index 3 needs 15.
	/// </summary>
	static readonly string[] carNames = { "Fiat", "Street", "Muscle", "Mustang", "RangeRover", "Konigsegg" };

	public static void Main ()
	{
		// Makes float.Parse read "0.1" and the printed floats use '.' whatever the machine's
		// locale is.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Index 0 is the menu, and 1 to 27 are "Level 1" to "Level 27". LoadLevel by name looks
		// its argument up in this array.
		Application.levels = new string[28];
		Application.levels[0] = "startScene";
		for (int i = 1; i < 28; i++)
			Application.levels[i] = "Level " + i;
		// LoadLevel destroys every object and then calls Build with the scene name, so each load
		// rebuilds the scene from nothing.
		Application.sceneBuilder = Build;
		Application.quit = false;
		Application.LoadLevel (0);
		string line;
		// Input ends early once a command reaches Application.Quit, so lines after such a command
		// are never read.
		while (!Application.quit && (line = Console.ReadLine ()) != null)
			Run (line);
	}

	public static void Run (string line)
	{
		string[] words = line.Split (' ');
		GameObject car = GameObject.FindGameObjectWithTag ("car");
		// For hit and drive the target is the tagged car. For the other commands it is the active
		// object found at the path in words[1]. A one-word command gets null, so those commands
		// fall through to "no active object".
		GameObject target = words.Length < 2 ? null : words[0] == "hit" || words[0] == "drive" ? car : GameObject.Find (words[1]);
		try {
			switch (words[0]) {
			case "tick":
				// Game time is turned into frames at 60 a second: "tick 1.5" gives Round(90) = 90
				// Update passes. Each pass advances Time.time by timeScale / 60, so with timeScale
				// 0 the frames still run but the clock stands still.
				for (int frame = (int)Math.Round (float.Parse (words[1]) * 60); frame > 0; frame--) {
					Time.time += Time.deltaTime;
					Send ("Update");
				}
				return;
			case "load":
				// Substring(4) keeps the inner space, so "load Level 1" asks for "Level 1".
				Application.LoadLevel (line.Substring (4).Trim ());
				return;
			case "show":
				Show ();
				return;
			case "press":
				if (!target || !target.GetComponent<EventTrigger> ())
					break;
				target.GetComponent<EventTrigger> ().OnPointerDown (new BaseEventData ());
				return;
			case "click":
				if (!target)
					break;
				// Calls the method named in words[2] on the target's behaviours. A missing third
				// word throws IndexOutOfRangeException, which prints "bad command".
				target.SendMessage (words[2]);
				return;
			case "hit":
				if (!target)
					break;
				// "hit cone" sends a Collision whose object is named and tagged "cone". The object
				// is destroyed right after, so it never gets Update and never shows.
				GameObject obstacle = new GameObject (words[1]);
				obstacle.tag = words[1];
				car.SendMessage ("OnCollisionEnter", new Collision (obstacle));
				UnityEngine.Object.Destroy (obstacle);
				return;
			case "drive":
				if (!target)
					break;
				// The offset moves the car exactly to (x, 0, z) from wherever it is. The tagged
				// sensors are shifted by the same offset because positions do not follow parents
				// here: from the origin, "drive 0 30 0" puts the Front sensor at z 32.
				Vector3 move = new Vector3 (float.Parse (words[1]), 0, float.Parse (words[2])) - car.transform.position;
				car.transform.position += move;
				foreach (GameObject sensor in GameObject.FindGameObjectsWithTag ("carsensor"))
					sensor.transform.position += move;
				// The fourth word is read as km/h and stored in m/s along z: 36 gives a velocity
				// of 10.
				car.rigidbody.velocity = new Vector3 (0, 0, float.Parse (words[3]) / 3.6f);
				return;
			default:
				Console.WriteLine ("unknown command: " + line);
				return;
			}
			// Only a break reaches this line, which happens when the command needs a target and
			// none was found.
			Console.WriteLine ("no active object for: " + line);
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
			Console.WriteLine ("bad command: " + line);
		}
	}

	static void Send (string message)
	{
		// FindObjectsOfType returns an array built before the loop, so objects that Update makes
		// or destroys do not disturb it. The go check skips objects destroyed earlier in the same
		// pass.
		foreach (GameObject go in GameObject.FindObjectsOfType<GameObject> ())
			if (go && go.activeInHierarchy)
				go.SendMessage (message, null, SendMessageOptions.DontRequireReceiver);
	}

	static void Show ()
	{
		// Each show starts with this line. The tests split their output on "timeScale" to get one
		// piece for each show.
		Console.WriteLine ("timeScale " + Time.timeScale + ", volume " + AudioListener.volume);
		foreach (GameObject go in GameObject.FindObjectsOfType<GameObject> ()) {
			string shown = go.name;
			for (Transform parent = go.transform.parent; parent != null; parent = parent.parent)
				shown = parent.gameObject.name + "/" + shown;
			Text text = go.GetComponent<Text> ();
			Image image = go.GetComponent<Image> ();
			// Only the first of text, image colour or texture offset that the object has is
			// appended after its full path.
			if (text)
				shown += " \"" + text.text + "\" " + text.color;
			else if (image)
				shown += " " + image.color;
			else if (go.renderer)
				shown += " " + go.renderer.material.GetTextureOffset ("_MainTex");
			Console.WriteLine (shown);
		}
	}

	static void Build (string scene)
	{
		// Every scene other than the menu gets the same level layout.
		if (scene == "startScene")
			BuildMenu ();
		else
			BuildLevel ();
		// Awake reaches every active object before any gets Start, so Start can rely on what the
		// others set in Awake.
		Send ("Awake");
		Send ("Start");
	}

	static void BuildMenu ()
	{
		MainMenu menu = Add<MainMenu> ("MainMenu");
		menu.packageName = "com.example.parking";
		menu.publisherName = "Example Games";
		menu.panelMenu = Make ("Canvas/PanelMenu");
		menu.panelCar = Make ("Canvas/PanelCar");
		menu.continueButton = Make ("Canvas/PanelCar/Continue");
		menu.lockedButton = Make ("Canvas/PanelCar/Locked");
		menu.panelLoading = Make ("Canvas/PanelLoading");
		menu.downloadCanvas = Make ("Canvas/DownloadCanvas");
		menu.levels = Make ("Canvas/Levels");
		menu.unlockInfoPanel = Make ("Canvas/UnlockInfo");
		menu.UnlockText = Add<Text> ("Canvas/UnlockInfo/Text");
		menu.starsNumber = Add<Text> ("Canvas/Stars");
		menu.cars = new GameObject[carNames.Length];
		for (int i = 0; i < carNames.Length; i++) {
			menu.cars[i] = Make ("Cars/" + carNames[i]);
			menu.cars[i].AddComponent<UnlockNumber> ().unlocknumber = 5 * i;
		}
		// The dialog gets the same package name as the menu.
		Add<RateDialog> ("Canvas/RateDialog").packageName = menu.packageName;
		Add<Renderer> ("Background");
		Add<OffsetMove> ("Background").direction = new Vector2 (0.1f, 0);
	}

	static void BuildLevel ()
	{
		Game game = Add<Game> ("Game");
		game.gameObject.tag = "game";
		game.timeLeft = 200;
		game.timerDelay = 3;
		for (int i = 0; i < carNames.Length; i++) {
			Add<Rigidbody> ("CarsGame/" + carNames[i]);
			Car car = Add<Car> ("CarsGame/" + carNames[i]);
			// Every car is built, but only the one at the saved "Car" index (default 0, Fiat) is
			// tagged "car" and gets the sensors and hook.
			if (i == PlayerPrefs.GetInt ("Car", 0)) {
				car.gameObject.tag = "car";
				Part (car, "Front", "carsensor", 0, 2);
				Part (car, "Back", "carsensor", 0, -2);
				Part (car, "Left", "carsensor", -1, 0);
				Part (car, "Right", "carsensor", 1, 0);
				Part (car, "Hook", "hook", 0, -3);
			}
		}
		Add<Text> ("_TouchManagerUgui/TimeText");
		Add<EventTrigger> ("_TouchManagerUgui/Pause");
		Add<Text> ("CanvasGame/FinishPanel/CompletedText");
		foreach (string button in new[] { "FinishPanel/Menu", "FinishPanel/Restart", "FinishPanel/Nextlevel", "PausePanel/Menu", "PausePanel/Resume", "PausePanel/Restart" })
			Add<EventTrigger> ("CanvasGame/" + button);
		Add<Image> ("CanvasGame/FinishPanel/Nextlevel");
		// The spot spans x -2..2, y -1..1 and z 27..33. After "drive 0 30 0" all four sensors (z
		// 32 and 28, x ±1 at z 30) lie inside it, but "drive 0 31.5 0" puts Front at 33.5,
		// outside.
		Add<Collider> ("ParkingSpot").bounds = new Bounds (new Vector3 (0, 0, 30), new Vector3 (4, 2, 6));
		Add<CarParkingSpot> ("ParkingSpot");
		FuelScript fuel = Add<FuelScript> ("Fuel");
		fuel.guiText = Add<Text> ("Fuel/FuelText");
		fuel.dialogCanvas = Make ("RefuelDialog");
		fuel.videoAds = Add<Text> ("RefuelDialog/VideoText");
		fuel.reward = Make ("RefuelDialog/Reward");
		fuel.edyCanvas = Make ("CarControls");
		Add<Rigidbody> ("Trailer");
		Guide guide = Add<Guide> ("Trailer");
		guide.connectSpeed = 2;
		// The trailer starts 5 units behind the hook, which sits at z -3.
		guide.transform.position = new Vector3 (0, 0, -8);
	}

	static void Part (Car car, string name, string tag, float x, float z)
	{
		GameObject part = Make ("CarsGame/" + car.gameObject.name + "/" + name);
		part.tag = tag;
		part.transform.position = new Vector3 (x, 0, z);
	}

	// The object at the path, made with its parents where it is missing.
	static GameObject Make (string path)
	{
		// The leading "/" makes Find match the first name only among root objects, so
		// "Canvas/Stars" is not confused with a nested Canvas.
		GameObject go = GameObject.Find ("/" + path);
		if (go)
			return go;
		int slash = path.LastIndexOf ('/');
		// Parents are made first by recursion: for "Canvas/PanelCar/Continue" it finds or makes
		// Canvas, then PanelCar, then Continue.
		Transform parent = slash < 0 ? null : Make (path.Substring (0, slash)).transform;
		go = new GameObject (path.Substring (slash + 1));
		go.transform.parent = parent;
		return go;
	}

	static T Add<T> (string path) where T : Component, new()
	{
		// Each call adds a new component even when the object already has one of that type.
		// Successive Adds on one path share one object, such as a car's Rigidbody and Car.
		return Make (path).AddComponent<T> ();
	}
}
