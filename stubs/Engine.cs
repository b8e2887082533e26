// Stand-in of the Unity engine (not the engine itself): the life cycle of a scene, time, input, saved
// settings, the application, the log and gizmos. Engine holds the few calls that the host makes from
// outside the scripts; the rest is the engine's API as the scripts call it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		internal static List<GameObject> objects = new List<GameObject>();
		static readonly List<(GameObject target, double time)> doomed = new List<(GameObject, double)>();
		static readonly Dictionary<(Type, string), MethodInfo> callbacks = new Dictionary<(Type, string), MethodInfo>();
		static bool running;
		internal static int pending = -1;
		public static int loadedLevel { get; private set; }
		public static string sceneName => scenes[loadedLevel].name;
		public static bool quit;

		/// <summary>Adds a scene to the list that Application.LoadLevel loads from.</summary>
		public static void AddScene(string name, Action build) => scenes.Add((name, build));

		internal static int IndexOf(string name) => scenes.FindIndex(s => s.name == name);

		/// <summary>Forgets the scenes, saved settings, input and time, as at a fresh start; the next
		/// Load replaces the objects.</summary>
		public static void Reset()
		{
			scenes.Clear();
			pending = -1;
			quit = false;
			PlayerPrefs.values.Clear();
			Input.Clear();
			Time.timeScale = 1f;
			Time.now = 0;
			AudioListener.volume = 1f;
		}

		/// <summary>Builds the scene whole, then wakes its active objects in scene order.</summary>
		public static void Load(int index)
		{
			foreach (GameObject g in objects) g.destroyed = true;
			objects = new List<GameObject>();
			doomed.Clear();
			Physics.contacts.Clear();
			running = false;
			loadedLevel = index;
			scenes[index].build();
			Console.WriteLine("Scene loaded: " + sceneName);
			running = true;
			foreach (GameObject g in objects.ToArray()) Wake(g);
		}

		/// <summary>Loads the scene that a script asked for, if any.</summary>
		public static void LoadPending()
		{
			if (pending < 0) return;
			int index = pending;
			pending = -1;
			Load(index);
		}

		internal static void Wake(GameObject g)
		{
			if (!running || g.destroyed || !g.activeInHierarchy) return;
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour b && !b.awoken)
				{
					b.awoken = true;
					Send(b, "Awake");
				}
			foreach (Transform child in g.transform) Wake(child.gameObject);
		}

		/// <summary>Plays frames of 0.02 s: Start where due, then while time runs FixedUpdate, the
		/// physics step and its events, then Update; destroys what is due and loads a requested scene.</summary>
		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++)
			{
				Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
				Time.now += Time.deltaTime;
				Each(b => { if (!b.started) { b.started = true; Send(b, "Start"); } });
				if (Time.timeScale > 0)
				{
					Each(b => Send(b, "FixedUpdate"));
					Physics.Step();
				}
				Each(b => Send(b, "Update"));
				Input.EndFrame();
				foreach (var d in doomed.ToArray())
					if (d.time <= Time.now + 1e-6)
					{
						doomed.Remove(d);
						Kill(d.target);
					}
				LoadPending();
			}
		}

		/// <summary>Calls OnDrawGizmos as the editor does and returns what was drawn.</summary>
		public static List<string> DrawGizmos()
		{
			Gizmos.drawn.Clear();
			Each(b =>
			{
				Gizmos.matrix = Matrix4x4.identity;
				Gizmos.color = Color.white;
				Send(b, "OnDrawGizmos");
			}, false);
			return Gizmos.drawn;
		}

		/// <summary>The scene's active objects in scene order.</summary>
		public static List<GameObject> ActiveObjects() => objects.FindAll(g => g.activeInHierarchy);

		internal static void Each(Action<MonoBehaviour> act, bool awokenOnly = true)
		{
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && g.activeInHierarchy)
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour b && b.enabled && (b.awoken || !awokenOnly)) act(b);
		}

		/// <summary>Calls a script's callback; what it throws is printed as an error and play goes on.</summary>
		internal static void Send(MonoBehaviour b, string method, object arg = null)
		{
			var key = (b.GetType(), method);
			if (!callbacks.TryGetValue(key, out MethodInfo m))
				callbacks[key] = m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			try
			{
				m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(b.GetType().Name + "." + method + ": " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
			}
		}

		internal static void Destroy(Object obj, float delay)
		{
			GameObject g = obj as GameObject ?? ((Component)obj).gameObject;
			doomed.Add((g, Time.now + delay));
		}

		static void Kill(GameObject g)
		{
			foreach (Transform child in g.transform) Kill(child.gameObject);
			g.destroyed = true;
			g.transform.parentT?.children.Remove(g.transform);
			objects.Remove(g);
		}

		/// <summary>Makes an object an asset to instantiate from: it leaves the scene.</summary>
		public static T Prefab<T>(T obj) where T : Object
		{
			Leave(obj as GameObject ?? (obj as Component).gameObject);
			return obj;
		}

		static void Leave(GameObject g)
		{
			objects.Remove(g);
			foreach (Transform child in g.transform) Leave(child.gameObject);
		}
	}

	public static class Time
	{
		internal static double now;
		public static float timeScale = 1f;
		public static float time => (float)now;
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime => 0.02f;
	}

	public enum KeyCode { UpArrow, DownArrow, LeftArrow, RightArrow }

	/// <summary>Holds the input state that the host sets.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<string> buttons = new HashSet<string>();

		/// <summary>True in the first frame that a key is held.</summary>
		public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
		public static float GetAxisRaw(string name) => axes.TryGetValue(name, out float v) ? v : 0f;
		public static bool GetButton(string name) => buttons.Contains(name);

		public static void SetKey(KeyCode key, bool on)
		{
			if (!on) held.Remove(key);
			else if (held.Add(key)) pressed.Add(key);
		}
		public static void SetAxis(string name, float value) => axes[name] = value;
		public static void SetButton(string name, bool on)
		{
			if (on) buttons.Add(name);
			else buttons.Remove(name);
		}

		internal static void EndFrame() => pressed.Clear();
		internal static void Clear()
		{
			held.Clear(); pressed.Clear(); axes.Clear(); buttons.Clear();
		}
	}

	/// <summary>Saved settings, kept for the run.</summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetFloat(string key, float value) => values[key] = value;
	}

	public static class Application
	{
		public static int loadedLevel => Engine.loadedLevel;
		public static void LoadLevel(int index) => Engine.pending = index;
		public static void LoadLevel(string name) => Engine.pending = Engine.IndexOf(name);
		public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);
		public static void Quit()
		{
			Console.WriteLine("Quit");
			Engine.quit = true;
		}
	}

	public static class Debug
	{
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}

	/// <summary>Records what is drawn, for the host to print.</summary>
	public static class Gizmos
	{
		internal static readonly List<string> drawn = new List<string>();
		public static Color color;
		public static Matrix4x4 matrix;
		public static void DrawLine(Vector3 from, Vector3 to) => drawn.Add($"line {matrix.MultiplyPoint(from)} {matrix.MultiplyPoint(to)} {color}");
		public static void DrawCube(Vector3 center, Vector3 size) => drawn.Add($"cube {matrix.MultiplyPoint(center)} {size} {color}");
	}
}
