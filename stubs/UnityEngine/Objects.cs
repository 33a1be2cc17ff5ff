// Stand-in for the Unity engine, which is not here: the scene's objects and components, kept in a
// plain list that the host builds; nothing is rendered.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class GameObject {
		// Every object of the scene the host is building or running.
		public static List<GameObject> scene = new List<GameObject> ();

		public string name;
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			scene.Add (this);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new () {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component component in components)
				if (component is T)
					return (T)component;
			return null;
		}

		public static GameObject Find (string name) {
			foreach (GameObject g in scene)
				if (g.name == name && g.activeInHierarchy)
					return g;
			return null;
		}

		// Calls the named method of each script on the object, as the engine calls Start, Update,
		// OnGUI and OnTriggerEnter.
		public void SendMessage (string methodName, object value = null) {
			foreach (Component component in components) {
				MethodInfo method = component.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (component is MonoBehaviour && method != null)
					method.Invoke (component, method.GetParameters ().Length == 0 ? null : new object[] { value });
			}
		}
	}

	public class Component {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public string name { get { return gameObject.name; } }
		public string tag { get { return gameObject.tag; } }

		// The Unity 4 shortcuts to another component of the same object.
		public Animation animation { get { return GetComponent<Animation> (); } }
		public Camera camera { get { return GetComponent<Camera> (); } }
		public Collider collider { get { return GetComponent<Collider> (); } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Quaternion localRotation = Quaternion.identity;
		Transform parentTransform;
		List<Transform> children = new List<Transform> ();

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform = value;
				value.children.Add (this);
			}
		}

		public Transform GetChild (int index) {
			return children[index];
		}

		// A parent only moves its children: the stand-in's scenes neither turn nor scale a parent.
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Vector3 TransformDirection (Vector3 direction) {
			return localRotation * direction;
		}
	}

	public class MonoBehaviour : Component {
		List<string> running = new List<string> ();

		// The stand-in keeps no clock: the coroutine runs through at once, unless it is stopped.
		public void StartCoroutine (string methodName) {
			MethodInfo method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			IEnumerator routine = (IEnumerator)method.Invoke (this, null);
			running.Add (methodName);
			while (running.Contains (methodName) && routine.MoveNext ()) {
			}
			running.Remove (methodName);
		}

		public void StopCoroutine (string methodName) {
			running.Remove (methodName);
		}
	}

	public class WaitForSeconds {
		public WaitForSeconds (float seconds) {
		}
	}

	public class TextMesh : Component {
		public string text;
	}

	public class SpriteRenderer : Component {
		public bool enabled = true;
	}

	public class Animation : Component {
		public bool isPlaying;

		public void Play () {
			isPlaying = true;
		}
	}

	// A box: its transform's position and scale.
	public class Collider : Component {
	}

	public class Texture {
	}

	public class Texture2D : Texture {
	}

	// Orthographic only, filling the whole screen.
	public class Camera : Component {
		public float orthographicSize = 5;

		public float pixelWidth { get { return Screen.width; } }
		public float pixelHeight { get { return Screen.height; } }

		public static Camera main {
			get {
				foreach (GameObject g in GameObject.scene)
					if (g.tag == "MainCamera" && g.activeInHierarchy)
						return g.GetComponent<Camera> ();
				return null;
			}
		}

		public Ray ScreenPointToRay (Vector3 position) {
			float unit = orthographicSize * 2 / pixelHeight;
			Vector3 offset = new Vector3 ((position.x - pixelWidth / 2) * unit, (position.y - pixelHeight / 2) * unit, 0);
			return new Ray (transform.position + transform.TransformDirection (offset), transform.TransformDirection (new Vector3 (0, 0, 1)));
		}

		public Vector3 WorldToScreenPoint (Vector3 position) {
			float unit = orthographicSize * 2 / pixelHeight;
			Quaternion r = transform.localRotation;
			Vector3 local = new Quaternion (-r.x, -r.y, -r.z, r.w) * (position - transform.position);
			return new Vector3 (local.x / unit + pixelWidth / 2, local.y / unit + pixelHeight / 2, local.z);
		}
	}
}
