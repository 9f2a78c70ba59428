// Stand-in for the game engine, which is not here: only the members that the game's scripts and
// the start use. It holds one scene of objects; Engine.Frame runs the scripts' callbacks.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		/// <summary>Removes a GameObject from the scene.</summary>
		public static void Destroy (Object obj) {
			Engine.objects.Remove(obj as GameObject);
		}

		/// <summary>The components of type T on the scene's active objects.</summary>
		public static T[] FindObjectsOfType<T> () {
			return Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToArray();
		}
	}

	public class GameObject : Object {
		public string name;
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get; private set; } = true;

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			Engine.Call(component, "Awake");
			return component;
		}

		public T GetComponent<T> () {
			return components.OfType<T>().FirstOrDefault();
		}

		public Component GetComponent (string typeName) {
			return components.FirstOrDefault(c => c.GetType().Name == typeName);
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return Engine.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);
		}

		public void SendMessage (string methodName, object value) {
			foreach (Component component in components.ToArray()) {
				Engine.Call(component, methodName, value);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public AudioSource audio {
			get { return GetComponent<AudioSource>(); }
		}

		public T GetComponent<T> () {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void Invoke (string methodName, float time) {
			Engine.invokes.Add((Engine.time + time, this, methodName));
		}
	}

	public class Transform : Component {
		public Vector3 position;
		readonly List<Transform> children = new List<Transform>();

		public Transform GetChild (int index) {
			return children[index];
		}

		public void SetParent (Transform parent) {
			parent.children.Add(this);
		}
	}

	public class Camera : Behaviour {
		public static Camera mainCamera {
			get { return GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>(); }
		}
	}

	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = enabled;
		}

		public void Stop () {
			isPlaying = false;
		}
	}

	public class Collider : Component {
	}

	public class Collision {
		public GameObject gameObject;
	}

	public struct Vector3 {
		public float x, y, z;

		public static readonly Vector3 zero = new Vector3();

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}
	}

	public static class Time {
		public static float deltaTime;
	}

	public enum KeyCode { Escape }

	public static class Input {
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

		public static bool GetKeyDown (KeyCode key) {
			return down.Contains(key);
		}

		/// <summary>Holds the key down for the next frame.</summary>
		public static void Press (KeyCode key) {
			down.Add(key);
		}
	}

	public static class Application {
		static readonly List<string> levels = new List<string>();

		public static string loadedLevelName { get; private set; }

		public static int loadedLevel {
			get { return levels.IndexOf(loadedLevelName); }
		}

		/// <summary>Records the level, its index given in the order first loaded, and empties the
		/// scene for the start to build the new one.</summary>
		public static void LoadLevel (string name) {
			if (!levels.Contains(name)) {
				levels.Add(name);
			}
			loadedLevelName = name;
			Engine.objects.Clear();
			Engine.invokes.Clear();
		}

		public static void LoadLevel (int index) {
			LoadLevel(levels[index]);
		}
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt (string key) {
			return ints.GetValueOrDefault(key);
		}

		public static void SetInt (string key, int value) {
			ints[key] = value;
		}

		public static void Save () {
		}

		public static void DeleteAll () {
			ints.Clear();
		}
	}

	public class GUIStyle {
	}

	public static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(float time, MonoBehaviour behaviour, string method)> invokes =
			new List<(float, MonoBehaviour, string)>();
		internal static float time;

		/// <summary>One frame: Start once, the first frame a behaviour is enabled, then Update and
		/// OnGUI on each started one, then the Invokes that are due; key presses last one frame.</summary>
		public static void Frame (float deltaTime) {
			Time.deltaTime = deltaTime;
			time += deltaTime;
			foreach (string callback in new[] { "Start", "Update", "OnGUI" }) {
				foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>()) {
					GameObject owner = behaviour.gameObject;
					if (behaviour.enabled && owner.activeSelf && objects.Contains(owner)
							&& behaviour.started == (callback != "Start")) {
						behaviour.started = true;
						Call(behaviour, callback);
					}
				}
			}
			foreach (var due in invokes.Where(i => i.time <= time).ToList()) {
				invokes.Remove(due);
				Call(due.behaviour, due.method);
			}
			Input.down.Clear();
		}

		/// <summary>Calls a script's method by name, if it has one; as in the engine, an exception is
		/// written to the console and the frame goes on.</summary>
		internal static void Call (Component target, string method, params object[] args) {
			MethodInfo found = target.GetType().GetMethod(method,
				BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				found?.Invoke(target, args);
			}
			catch (TargetInvocationException e) {
				Console.WriteLine(target.GetType().Name + "." + method + ": " + e.InnerException.Message);
			}
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}
}
