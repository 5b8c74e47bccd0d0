// A plain stand-in of the Unity engine (namespace UnityEngine), not the engine: it holds the members
// that the game's scripts call, and Engine, which takes the place of the engine's player loop for the
// host example (build list, scene loads, frames, Invokes, the key pressed). Nothing is drawn, there is
// no physics and no sound; objects have no parents, so activeInHierarchy is the object's own state.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name { get; set; }

		public static void Destroy(Object obj)
		{
			if (obj is GameObject gameObject) {
				gameObject.destroyed = true;
				Engine.scene.Remove(gameObject);
			}
		}

		// The copy is active, keeps the original's tag and copies of its components.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = (GameObject)original;
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			foreach (var component in source.components.Where(c => !(c is Transform)))
				copy.Add(component.CopyFor(copy));
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;
		bool active = true;
		public string tag = "Untagged";

		// A new object belongs to the scene being built or played.
		public GameObject(string name)
		{
			this.name = name;
			Add(new Transform());
			Engine.scene.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return active && !destroyed; } }
		public void SetActive(bool value) { active = value; }

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T();
			Add(component);
			return component;
		}

		internal void Add(Component component)
		{
			component.gameObject = this;
			components.Add(component);
		}

		// Calls the method of that name, private ones too, on each of the object's scripts that has it.
		public void SendMessage(string methodName, object value = null)
		{
			var args = value == null ? new object[0] : new[] { value };
			foreach (var script in components.OfType<MonoBehaviour>().ToList())
				Engine.Call(script, methodName, args);
		}

		public static GameObject Find(string name)
		{
			return Engine.scene.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		internal Component CopyFor(GameObject owner)
		{
			var copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add((this, methodName, Engine.clock + time));
		}

		public static void print(object message)
		{
			Console.WriteLine(message ?? "Null");
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void LookAt(Transform target)
		{
			var direction = target.position - position;
			if (direction.x != 0 || direction.y != 0 || direction.z != 0)
				rotation = Quaternion.LookRotation(direction);
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }

		public override string ToString()
		{
			return "(" + string.Join(", ", new[] { x, y, z }.Select(v => (Math.Round(v, 2) + 0.0).ToString("0.##", CultureInfo.InvariantCulture))) + ")";
		}
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		// Turns about Y (yaw), then about X (pitch), so that forward becomes the given direction.
		public static Quaternion LookRotation(Vector3 forward)
		{
			double yaw = Math.Atan2(forward.x, forward.z) / 2;
			double pitch = Math.Atan2(-forward.y, Math.Sqrt(forward.x * forward.x + forward.z * forward.z)) / 2;
			return new Quaternion((float)(Math.Cos(yaw) * Math.Sin(pitch)), (float)(Math.Sin(yaw) * Math.Cos(pitch)),
				(float)(-Math.Sin(yaw) * Math.Sin(pitch)), (float)(Math.Cos(yaw) * Math.Cos(pitch)));
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var axis = new Vector3(q.x, q.y, q.z);
			var t = Vector3.Cross(axis, v) * 2;
			return v + t * q.w + Vector3.Cross(axis, t);
		}
	}

	public static class Mathf {
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		// Scaled time since the start: it stands still while timeScale is 0.
		public static float time { get { return (float)Engine.clock; } }
	}

	public class AudioListener : Behaviour {
		public static float volume = 1;
	}

	public class AudioSource : Behaviour {
	}

	public class Collider : Component {
	}

	public class Rigidbody : Component {
		public bool isKinematic;
	}

	public class Collision {
		public Collision(Collider other) { gameObject = other.gameObject; }
		public GameObject gameObject { get; }
		public Transform transform { get { return gameObject.transform; } }
	}

	public class Sprite : Object {
		public Sprite(string name) { this.name = name; }
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public static class Input {
		public static bool GetKeyDown(KeyCode key) { return key == Engine.keyDown; }
	}

	// Kept, as on a device, across scene loads and restarts: in a plain file in the working directory.
	public static class PlayerPrefs {
		const string File = "playerprefs.txt";
		static Dictionary<string, object> prefs;

		static Dictionary<string, object> Prefs {
			get {
				if (prefs == null) {
					prefs = new Dictionary<string, object>();
					if (System.IO.File.Exists(File))
						foreach (var fields in System.IO.File.ReadAllLines(File).Select(l => l.Split('\t', 3)))
							prefs[fields[1]] = fields[0] == "int" ? int.Parse(fields[2]) : fields[2];
				}
				return prefs;
			}
		}

		public static string GetString(string key) { return Prefs.TryGetValue(key, out var value) && value is string s ? s : ""; }
		public static int GetInt(string key) { return Prefs.TryGetValue(key, out var value) && value is int i ? i : 0; }
		public static void SetString(string key, string value) { Prefs[key] = value; Save(); }
		public static void SetInt(string key, int value) { Prefs[key] = value; Save(); }
		public static void DeleteAll() { Prefs.Clear(); Save(); }

		static void Save()
		{
			System.IO.File.WriteAllLines(File, prefs.Select(p => (p.Value is int ? "int" : "string") + "\t" + p.Key + "\t" + p.Value));
		}
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }

		// The last call in a frame wins; the switch happens at the end of the frame.
		public static void LoadLevel(string name) { Engine.Load(Array.IndexOf(Engine.sceneNames, name), name); }
		public static void LoadLevel(int index) { Engine.Load(index, "index " + index); }
		public static void OpenURL(string url) { Console.WriteLine("open: " + url); }
		public static void Quit() { Engine.quit = true; }
	}

	// The stand-in's own player loop, driven by the host example.
	public static class Engine {
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<(MonoBehaviour script, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
		internal static string[] sceneNames;
		static Action[] builders;
		static int pending = -1;
		internal static double clock;
		internal static KeyCode keyDown;
		public static bool quit;

		public static IReadOnlyList<GameObject> objects { get { return scene; } }
		public static string loadedScene { get { return sceneNames[Application.loadedLevel]; } }

		// Registers the build list, each scene with the builder that creates its objects, and loads
		// the first; a start of the game, so time, time scale and volume start afresh.
		public static void Start(params (string name, Action build)[] buildList)
		{
			sceneNames = buildList.Select(s => s.name).ToArray();
			builders = buildList.Select(s => s.build).ToArray();
			clock = 0;
			Time.timeScale = 1;
			AudioListener.volume = 1;
			quit = false;
			keyDown = KeyCode.None;
			pending = 0;
			Switch();
		}

		internal static void Load(int index, string name)
		{
			if (index >= 0 && index < builders.Length)
				pending = index;
			else
				Console.WriteLine("scene " + name + " is not in the build list");
		}

		// Escape and the like: down during the next frame only.
		public static void PressKey(KeyCode key) { keyDown = key; }

		// One frame of step seconds (times the time scale); true where it ended with a scene load.
		public static bool Frame(float step)
		{
			Time.deltaTime = step * Time.timeScale;
			clock += Time.deltaTime;
			var scripts = scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (var script in scripts.Where(s => !s.started && Runs(s))) {
				script.started = true;
				Call(script, "Start");
			}
			foreach (var script in scripts.Where(Runs))
				Call(script, "Update");
			foreach (var script in scripts.Where(Runs))
				Call(script, "LateUpdate");
			foreach (var due in invokes.Where(i => i.due <= clock).OrderBy(i => i.due).ToList()) {
				invokes.Remove(due);
				if (!due.script.gameObject.destroyed)
					Call(due.script, due.method);
			}
			keyDown = KeyCode.None;
			if (pending < 0)
				return false;
			Switch();
			return true;
		}

		static bool Runs(MonoBehaviour script) { return script.enabled && script.gameObject.activeInHierarchy; }

		// As in the engine, an exception in a script is logged and the game goes on.
		internal static void Call(MonoBehaviour script, string method, params object[] args)
		{
			var found = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
				null, args.Select(a => a.GetType()).ToArray(), null);
			try {
				found?.Invoke(script, args);
			} catch (TargetInvocationException e) {
				Console.WriteLine("exception: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
			}
		}

		static void Switch()
		{
			foreach (var gameObject in scene)
				gameObject.destroyed = true;
			scene.Clear();
			invokes.Clear();
			Application.loadedLevel = pending;
			pending = -1;
			builders[Application.loadedLevel]();
		}
	}
}
