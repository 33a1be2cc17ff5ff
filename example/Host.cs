// The example: plays the engine's part for the scripts in src/. It builds one scene, attaches the real
// scripts, runs Start, then one frame for each line of standard input, and prints what the scripts did.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Static state shared by the builders, Step and State; each build replaces the one scene, and the
/// tests drive the same members.
/// </summary>
public class Host {

	/// <summary>
	/// Only levelScreen is cleared by NewScene, so State reports the level screen exactly when that
	/// was the last scene built.
	/// </summary>
	public static LevelSelection1 levelScreen;
	public static Multires background;
	public static Rotation wheel;
	public static Camera raceCamera;
	/// <summary>
	/// Handed to OnTriggerEnter by each enter line, which first rewrites its tag.
	/// </summary>
	static GameObject marker;
	/// <summary>
	/// Cleared by each build; the first frame after a build sends Start.
	/// </summary>
	static bool started;
	// The fingers on the screen after the last frame, in the order they are listed.
	static List<int> fingers = new List<int> ();

	public static void Main (string[] args) {
		string sceneName = "level";
		Screen.width = 1280;
		Screen.height = 720;
		Application.platform = RuntimePlatform.WindowsEditor;
		for (int i = 0; i < args.Length; i++) {
			if (args[i] == "--screen") {
				// Options consume the next argument: "--screen 800x480" sets 800 by 480, and
				// "--platform" parses a RuntimePlatform name; any other argument is the scene
				// name, and the last one wins.
				string[] size = args[++i].Split ('x');
				Screen.width = int.Parse (size[0]);
				Screen.height = int.Parse (size[1]);
			} else if (args[i] == "--platform") {
				Application.platform = (RuntimePlatform)Enum.Parse (typeof (RuntimePlatform), args[++i]);
			} else {
				sceneName = args[i];
			}
		}
		if (sceneName == "race")
			BuildRace ();
		else
			BuildLevelScreen ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			// A failing line prints as skipped and reading goes on; GetBaseException reaches past
			// the reflection wrapper to the script's own message.
			try {
				string shown = Step (line);
				if (shown != null)
					Console.WriteLine (shown);
			} catch (Exception e) {
				Console.WriteLine ("skipped \"" + line + "\": " + e.GetBaseException ().Message);
			}
		}
	}

	public static GameObject Add (string name, GameObject parent) {
		GameObject g = new GameObject (name);
		if (parent != null)
			g.transform.parent = parent.transform;
		return g;
	}

	// An object that a tap can reach: a box of the given size at x, y.
	static GameObject Button (string name, GameObject parent, float x, float y, float size) {
		GameObject g = Add (name, parent);
		// The raycast uses position and scale as the box: at 100 pixels a unit, tile 2 at -1.5, 1
		// with size 2.5 covers screen x 365 to 615 and y 335 to 585.
		g.transform.localPosition = new Vector3 (x, y, 0);
		g.transform.localScale = new Vector3 (size, size, 1);
		g.AddComponent<Collider> ();
		return g;
	}

	static GameObject Animated (string name, GameObject parent) {
		GameObject g = Add (name, parent);
		g.AddComponent<Animation> ();
		return g;
	}

	static Camera MainCamera (float size) {
		Camera c = Add ("Main Camera", null).AddComponent<Camera> ();
		// The tag is how Camera.main finds it; size is the half height, so 3.6 over 720 pixels
		// makes 100 pixels a unit.
		c.gameObject.tag = "MainCamera";
		c.orthographicSize = size;
		c.transform.position = new Vector3 (0, 0, -10);
		return c;
	}

	// A fresh scene on a fresh device: no objects, nothing stored, no scene loaded yet.
	static void NewScene () {
		// Screen size and platform survive, so callers set them before building.
		GameObject.scene.Clear ();
		PlayerPrefs.DeleteAll ();
		Application.loadedLevelName = null;
		Input.mouseHeld = false;
		fingers.Clear ();
		levelScreen = null;
		started = false;
	}

	// One world unit is 100 pixels on a 720 pixel high screen; the screen's center is at 0, 0.
	public static void BuildLevelScreen () {
		NewScene ();
		MainCamera (3.6f);
		GameObject back = Add ("Background", null);
		back.transform.localPosition = new Vector3 (0, 0, 1);
		// 12 units wide, narrower than the 12.8 the camera shows at 1280x720.
		back.transform.localScale = new Vector3 (12, 7.2f, 1);
		back.AddComponent<SpriteRenderer> ();
		background = back.AddComponent<Multires> ();

		levelScreen = Add ("Level Selection", null).AddComponent<LevelSelection1> ();
		GameObject area = Add ("Scrollable Area", null);
		levelScreen.Levels = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			// Tiles 1 to 4 sit at x -4.5, -1.5, 1.5 and 4.5; the Lock child at index 0 is what
			// State and the tests read as locked.
			levelScreen.Levels[i] = Button ((i + 1).ToString (), area, -4.5f + 3 * i, 1, 2.5f);
			Add ("Lock", levelScreen.Levels[i]);
		}
		// At y -2.5, screen row 110; Left, Back, Next and Right land at screen x 90, 340, 940 and
		// 1190.
		levelScreen.leftButton = Button ("Left", null, -5.5f, -2.5f, 1);
		levelScreen.backButton = Button ("Back", null, -3, -2.5f, 1);
		levelScreen.nextButton = Button ("Next", null, 3, -2.5f, 1);
		levelScreen.rightButton = Button ("Right", null, 5.5f, -2.5f, 1);
		levelScreen.page1 = Add ("Page 1", null);
		levelScreen.page2 = Add ("Page 2", null);
		levelScreen.earning = Add ("Earning", null).AddComponent<TextMesh> ();
		levelScreen.RaceLeftText = Add ("Races Left", null).AddComponent<TextMesh> ();
		levelScreen.RaceLeftText.text = "races left";
		for (int i = 0; i < 3; i++)
			Add ("Race Left Sprite", levelScreen.RaceLeftText.gameObject).AddComponent<SpriteRenderer> ();

		levelScreen.loading = Animated ("Loading", null);
		Animated ("Spinner", levelScreen.loading);
		levelScreen.lockDialog = Animated ("Lock Dialog", null);
		Animated ("Lock Title", levelScreen.lockDialog);
		Animated ("Lock Message", levelScreen.lockDialog);
		// Dialog-local 0, -1 is screen 640, 260, and the raycast misses it while the dialog is
		// inactive.
		levelScreen.lockDialogOkButton = Button ("OK", levelScreen.lockDialog, 0, -1, 1);
		levelScreen.unlocknow = Add ("Unlock Now", null);
		levelScreen.loading.SetActive (false);
		levelScreen.lockDialog.SetActive (false);
		levelScreen.unlocknow.SetActive (false);
	}

	public static void BuildRace () {
		NewScene ();
		// Size 5 makes 72 pixels a unit at 720 pixels high.
		raceCamera = MainCamera (5);
		raceCamera.gameObject.AddComponent<TouchCamera> ();
		wheel = Add ("Steering Wheel", null).AddComponent<Rotation> ();
		wheel.hcamera = raceCamera;
		wheel.texture_steering = new Texture2D ();
		wheel.Vehicle1 = Add ("Vehicle1", null);
		wheel.Vehicle2 = Add ("Vehicle2", null);
		wheel.Vehicle3 = Add ("Vehicle3", null);
		wheel.Vehicle4 = Add ("Vehicle4", null);
		for (int i = 1; i <= 6; i++)
			Add ("Motorcycle" + i + "Rival", null).AddComponent<SteerControlling> ();
		marker = Add ("Marker", null);
		marker.AddComponent<Collider> ();
	}

	static void Send (string methodName) {
		// ToArray snapshots the list, so objects created during the message neither break the loop
		// nor receive it; activity is checked as each object is reached.
		foreach (GameObject g in GameObject.scene.ToArray ())
			if (g.activeInHierarchy)
				g.SendMessage (methodName);
	}

	static float Number (string word) {
		return float.Parse (word);
	}

	// One line of input: a stored value, which is no frame, or one frame. Returns what to show.
	public static string Step (string line) {
		string[] w = line.Split (new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		string what = w.Length == 0 ? "" : w[0];
		if (what == "pref") {
			int number;
			// Whole numbers go to the int table and others to floats, so "pref steer 1" is
			// invisible to GetFloat.
			if (int.TryParse (w[2], out number))
				PlayerPrefs.SetInt (w[1], number);
			else
				PlayerPrefs.SetFloat (w[1], Number (w[2]));
			return null;
		}

		// The whole line is read before the frame starts, so a wrong line changes nothing.
		List<KeyCode> keys = new List<KeyCode> ();
		float axis = 0;
		bool mouse = what == "mouse";
		// Any non-mouse line keeps the position but releases the button, so a blank line after a
		// mouse line is a release.
		Vector3 mousePosition = mouse ? new Vector3 (Number (w[1]), Number (w[2]), 0) : Input.mousePosition;
		List<Touch> touches = new List<Touch> ();
		List<int> down = new List<int> (), lifted = new List<int> ();
		MethodInfo click = null;
		GameObject bike = null;
		if (what == "key") {
			keys.Add ((KeyCode)Enum.Parse (typeof (KeyCode), w[1]));
		} else if (what == "axis") {
			axis = Number (w[1]);
		} else if (what == "touch") {
			// A finger keeps its number while it stays down; a new one takes the lowest free number.
			int kept = 0;
			// Words come in threes: phase, x, y. Trace: Began takes 0; in the next frame Moved
			// keeps 0 and Began takes 1; then Ended, Moved lifts 0 and keeps 1, leaving fingers as
			// [1].
			for (int i = 1; i < w.Length; i += 3) {
				TouchPhase phase = (TouchPhase)Enum.Parse (typeof (TouchPhase), w[i]);
				int id = 0;
				// Non-Began touches match last frame's fingers by their order in the line, not by
				// screen position.
				if (phase != TouchPhase.Began && kept < fingers.Count)
					id = fingers[kept++];
				else
					while (fingers.Contains (id) || down.Contains (id) || lifted.Contains (id))
						id++;
				if (phase == TouchPhase.Ended || phase == TouchPhase.Canceled)
					lifted.Add (id);
				else
					down.Add (id);
				touches.Add (new Touch { phase = phase, position = new Vector2 (Number (w[i + 1]), Number (w[i + 2])), fingerId = id });
			}
		} else if (what == "click") {
			// Invokes a public LevelSelection1 method by name without any tap, before this frame's
			// Update.
			click = typeof (LevelSelection1).GetMethod (w[1]);
			if (click == null || levelScreen == null)
				throw new ArgumentException ("no button calls " + w[1] + " in this scene");
		} else if (what == "enter") {
			bike = GameObject.Find (w[1]);
			if (bike == null || marker == null)
				throw new ArgumentException ("no " + w[1] + " in this scene");
			marker.tag = w[2];
		} else if (what != "" && !mouse) {
			throw new ArgumentException ("not an input line");
		}

		string shown = "";
		// Start goes out before this frame's input is published, so it sees what the previous
		// frame left.
		if (!started) {
			started = true;
			Send ("Start");
			shown = "Start: " + State () + (levelScreen == null ? "" : " background scale " + background.transform.localScale + " position " + background.transform.localPosition) + "\n";
		}
		Input.keys = keys;
		Input.horizontal = axis;
		// Keeping last frame's held state lets GetMouseButtonDown and GetMouseButtonUp detect the
		// edge.
		Input.mouseHeldBefore = Input.mouseHeld;
		Input.mouseHeld = mouse;
		Input.mousePosition = mousePosition;
		Input.touches = touches.ToArray ();
		// Lifted fingers drop out here, freeing their numbers for the next Began.
		fingers = down;
		if (click != null)
			click.Invoke (levelScreen, null);
		if (bike != null)
			bike.SendMessage ("OnTriggerEnter", marker.GetComponent<Collider> ());
		Send ("Update");
		// RotateAroundPivot adds to rotation, so it restarts at zero; a null drawnTexture after
		// OnGUI means nothing was drawn, and State shows it as -.
		GUI.rotation = 0;
		GUI.drawnTexture = null;
		Send ("OnGUI");
		return shown + "frame: " + State ();
	}

	static string State () {
		if (levelScreen != null) {
			string locked = "", visible = "";
			foreach (GameObject tile in levelScreen.Levels)
				if (tile.transform.GetChild (0).gameObject.activeSelf)
					locked += " " + tile.name;
			foreach (GameObject g in new GameObject[] { levelScreen.page1, levelScreen.page2, levelScreen.lockDialog, levelScreen.unlocknow, levelScreen.loading })
				if (g.activeSelf)
					visible += " " + g.name;
			return "earning \"" + levelScreen.earning.text + "\" UnlockedLevel " + PlayerPrefs.GetInt ("UnlockedLevel")
				+ " Level " + PlayerPrefs.GetInt ("Level") + " TotalEarning " + PlayerPrefs.GetInt ("TotalEarning")
				+ " locked:" + locked + " page " + levelScreen.pageNo + " shown:" + visible
				+ " scene " + (Application.loadedLevelName ?? "-");
		}
		string rivals = "";
		// The first rival's key has no number: rivalsteer, then rivalsteer2 to rivalsteer6.
		for (int i = 1; i <= 6; i++)
			rivals += " " + PlayerPrefs.GetFloat (i == 1 ? "rivalsteer" : "rivalsteer" + i).ToString ("0.##");
		// Twice atan2(z, w) is the angle of a pure turn about z: Euler(0, 0, 90) gives z = w =
		// 0.7071, so twice 45, or 90.
		Quaternion turn = raceCamera.transform.localRotation;
		return "steer " + PlayerPrefs.GetFloat ("steer").ToString ("0.###")
			+ " wheel " + (GUI.drawnTexture == null ? "-" : GUI.drawnRotation.ToString ("0.#"))
			+ " vehicle " + (wheel.Vehicle == null ? "-" : wheel.Vehicle.name) + " rivalsteer" + rivals
			+ " camera " + raceCamera.transform.position + " turn " + (2 * Math.Atan2 (turn.z, turn.w) * 180 / Math.PI).ToString ("0.#")
			+ " size " + raceCamera.orthographicSize.ToString ("0.###");
	}
}
