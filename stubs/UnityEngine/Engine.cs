// Stand-in for the Unity engine, which is not here: the engine's services that src/ calls, each
// keeping what the host set or what a script did, for the host to read.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int> ();
		static Dictionary<string, float> floats = new Dictionary<string, float> ();

		public static int GetInt (string key) {
			int value;
			ints.TryGetValue (key, out value);
			return value;
		}

		public static void SetInt (string key, int value) {
			ints[key] = value;
		}

		public static float GetFloat (string key) {
			float value;
			floats.TryGetValue (key, out value);
			return value;
		}

		public static void SetFloat (string key, float value) {
			floats[key] = value;
		}

		public static void DeleteAll () {
			ints.Clear ();
			floats.Clear ();
		}
	}

	// What the host set for the current frame.
	public static class Input {
		public static List<KeyCode> keys = new List<KeyCode> ();
		public static float horizontal;
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		public static bool mouseHeldBefore;
		public static Touch[] touches = new Touch[0];

		public static int touchCount { get { return touches.Length; } }

		public static bool GetKey (KeyCode key) {
			return keys.Contains (key);
		}

		public static float GetAxis (string axisName) {
			return axisName == "Horizontal" ? horizontal : 0;
		}

		public static bool GetMouseButton (int button) {
			return button == 0 && mouseHeld;
		}

		public static bool GetMouseButtonDown (int button) {
			return button == 0 && mouseHeld && !mouseHeldBefore;
		}

		public static bool GetMouseButtonUp (int button) {
			return button == 0 && !mouseHeld && mouseHeldBefore;
		}

		public static Touch GetTouch (int index) {
			return touches[index];
		}
	}

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
		public int fingerId;
	}

	public enum TouchPhase { Began, Moved, Ended, Canceled }

	public enum KeyCode { Escape = 27 }

	public static class Physics {
		// The nearest active collider that the ray passes through.
		public static bool Raycast (Ray ray, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit ();
			float nearest = float.MaxValue;
			foreach (GameObject g in GameObject.scene) {
				Collider collider = g.GetComponent<Collider> ();
				if (collider == null || !g.activeInHierarchy)
					continue;
				float distance = Enter (ray, g.transform.position, g.transform.localScale);
				if (distance < nearest) {
					nearest = distance;
					hitInfo.collider = collider;
				}
			}
			return hitInfo.collider != null;
		}

		// How far along the ray it enters the box, or MaxValue when it misses.
		static float Enter (Ray ray, Vector3 center, Vector3 size) {
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] c = { center.x, center.y, center.z };
			float[] s = { size.x, size.y, size.z };
			float near = 0, far = float.MaxValue;
			for (int i = 0; i < 3; i++) {
				float low = c[i] - s[i] / 2, high = c[i] + s[i] / 2;
				if (d[i] == 0) {
					if (o[i] < low || o[i] > high)
						return float.MaxValue;
					continue;
				}
				float t1 = (low - o[i]) / d[i], t2 = (high - o[i]) / d[i];
				near = Math.Max (near, Math.Min (t1, t2));
				far = Math.Min (far, Math.Max (t1, t2));
			}
			return near <= far ? near : float.MaxValue;
		}
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public static class Application {
		public static RuntimePlatform platform;
		public static string loadedLevelName;

		// Scenes are not written: the stand-in only tells and keeps which one it would load.
		public static void LoadLevel (string name) {
			loadedLevelName = name;
			Console.WriteLine ("LoadLevel " + name);
		}
	}

	public enum ScreenOrientation { Portrait = 1, Landscape = 3 }

	public static class Screen {
		public static int width;
		public static int height;
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	// Nothing is drawn: GUI keeps what a frame set and drew for the host to read.
	public static class GUI {
		public static Color color;
		public static int depth;
		// The turn in force, in degrees; the host clears it before each OnGUI.
		public static float rotation;
		public static Texture drawnTexture;
		public static float drawnRotation;

		public static void DrawTexture (Rect position, Texture image) {
			drawnTexture = image;
			drawnRotation = rotation;
		}
	}

	public static class GUIUtility {
		public static void RotateAroundPivot (float angle, Vector2 pivotPoint) {
			GUI.rotation += angle;
		}
	}
}
