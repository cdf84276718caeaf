// Stand-in for the parts of the Unity engine that the game's scripts call. Unity is the host and is not
// rebuilt: objects, components and the static engine classes only hold what the scripts set, so that the
// host in example/ can run the scripts and read their results. No renderer and no physics solver.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public struct Vector3 {
		public static readonly Vector3 up = new Vector3(0, 1, 0);
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 v, float f) { return new Vector3(v.x * f, v.y * f, v.z * f); }

		public static Vector3 Cross (Vector3 a, Vector3 b) {
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public override string ToString () {
			return string.Format("({0}, {1}, {2})", x, y, z);
		}
	}

	public struct Quaternion {
		public static readonly Quaternion identity = new Quaternion(0, 0, 0, 1);
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion Inverse (Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		// v rotated by the unit quaternion: v + 2w (u x v) + 2 u x (u x v), u its vector part
		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}
	}

	public class GameObject {
		public string name;
		public string tag = "Untagged";
		public readonly List<Component> components = new List<Component>();
		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; }

		public GameObject (string name) {
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform>();
		}

		/// <summary>
		/// Only sets the flag. Unity would also call OnEnable or OnDisable on the object's scripts.
		/// </summary>
		public void SetActive (bool value) { activeSelf = value; }
		public T GetComponent<T> () where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent (Type type) { return components.Find(type.IsInstanceOfType); }
		public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent (Type type) {
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		// Calls the named method, public or private, on each enabled script of this object.
		public void SendMessage (string methodName, object value = null) {
			foreach (Component component in components) {
				MonoBehaviour script = component as MonoBehaviour;
				MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (script != null && script.enabled && method != null)
					method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
			}
		}
	}

	public class Component {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		readonly List<IEnumerator> routines = new List<IEnumerator>();

		public void StartCoroutine (IEnumerator routine) {
			if (routine.MoveNext())
				routines.Add(routine);
		}

		// Moves each coroutine on, once a frame after Update; the host sends it like the other messages.
		public void StepCoroutines () {
			foreach (IEnumerator routine in routines.ToArray()) {
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				if ((wait == null || !wait.Waiting()) && !routine.MoveNext())
					routines.Remove(routine);
			}
		}
	}

	public class WaitForSeconds {
		float left;

		public WaitForSeconds (float seconds) { left = seconds; }

		// Counts game time, so that it never ends while timeScale is 0.
		internal bool Waiting () {
			left -= Time.deltaTime;
			return left > 0;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 InverseTransformPoint (Vector3 point) { return Quaternion.Inverse(rotation) * (point - position); }
	}

	public class Rigidbody : Component {
		public readonly List<Vector3> forces = new List<Vector3>();
		public readonly List<Vector3> points = new List<Vector3>();

		/// <summary>
		/// Only recorded for the host to read, whereas Unity's Rigidbody applies the force.
		/// </summary>
		public void AddForceAtPosition (Vector3 force, Vector3 position) {
			forces.Add(force);
			points.Add(position);
		}
	}

	public class Collider : Component {
	}

	public struct WheelHit {
		public Vector3 point;
	}

	public class WheelCollider : Collider {
		public float radius = 0.5f;
		public float suspensionDistance = 0.3f;

		// Flat ground at y = 0: grounded when it lies within radius + suspensionDistance below the wheel.
		public bool GetGroundHit (out WheelHit hit) {
			Vector3 p = transform.position;
			hit = new WheelHit { point = new Vector3(p.x, 0, p.z) };
			return p.y >= 0 && p.y <= radius + suspensionDistance;
		}
	}

	public class Collision {
		public GameObject gameObject;

		public Collision (GameObject gameObject) { this.gameObject = gameObject; }
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime;
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt (string key) {
			int value;
			values.TryGetValue(key, out value);
			return value;
		}

		public static void SetInt (string key, int value) { values[key] = value; }
	}

	// Records what the scripts ask for; the host acts on it.
	public static class Application {
		public static string[] levelNames = new string[0];
		public static int loadedLevel;
		public static int requestedLevel = -1;
		public static bool quit;
		public static string openedURL;

		public static void LoadLevel (int index) { requestedLevel = index; }
		/// <summary>
		/// An unknown name gives -1 and so clears any pending request in this stub. Unity logs an
		/// error instead.
		/// </summary>
		public static void LoadLevel (string name) { LoadLevel(Array.IndexOf(levelNames, name)); }
		/// <summary>
		/// Only sets a flag, unlike Unity, where Quit ends the player.
		/// </summary>
		public static void Quit () { quit = true; }
		public static void OpenURL (string url) { openedURL = url; }
	}

	public enum KeyCode { C, Escape }

	public static class Input {
		public static readonly List<KeyCode> keysDown = new List<KeyCode>();

		public static bool GetKeyDown (KeyCode key) { return keysDown.Contains(key); }
	}

	public static class Screen {
		public static int width = 800;
		public static int height = 600;
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains (Vector3 point) {
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}

		public override string ToString () {
			return string.Format("({0}, {1}, {2}, {3})", x, y, width, height);
		}
	}

	public class Texture2D {
		public string name;
	}

	public class GUIStyle {
	}

	public class GUISkin {
		public GUIStyle[] customStyles;
	}

	// Immediate-mode GUI: records what OnGUI draws; a button is pressed when the host's pending click falls in it.
	public static class GUI {
		public static Vector3? click;
		public static readonly List<string> drawn = new List<string>();

		public static void DrawTexture (Rect position, Texture2D image) { drawn.Add(image.name + " " + position); }

		public static bool Button (Rect position, string text, GUIStyle style) {
			drawn.Add("button " + position);
			if (click == null || !position.Contains(click.Value))
				return false;
			click = null;
			return true;
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Component {
		public string text;
	}
}
