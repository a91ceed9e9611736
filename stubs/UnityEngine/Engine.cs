// Stand-in for the Unity engine (not Unity itself): the frame loop that a host drives, and the
// static services that the scripts call. Only what src/ and the host in example/ use.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// The host's side of the engine: the scene, one frame at a time, and the level loads.
	/// </summary>
	public static class Engine {
		public static readonly List<GameObject> scene = new List<GameObject>();
		/// <summary>Game seconds that one frame lasts at timeScale 1.</summary>
		public static float step = 0.1f;
		/// <summary>Set by the host: builds the scene of the level that Application.LoadLevel asks for.</summary>
		public static Action<int> loadScene;
		static readonly List<(float due, Action act)> timers = new List<(float due, Action act)>();

		internal static void After(float seconds, Action act) {
			timers.Add((Time.time + seconds, act));
		}

		/// <summary>
		/// One frame as Unity runs it: Start once before the first Update, Update, due Invokes and
		/// timed Destroys, OnGUI for the Layout and then the Repaint event, then a requested level load.
		/// </summary>
		public static void Frame() {
			Time.time += Time.deltaTime;
			foreach (var script in Scripts())
				if (!script.started) { script.started = true; Call(script, "Start"); }
			foreach (var script in Scripts())
				Call(script, "Update");
			var due = timers.FindAll(t => t.due <= Time.time);
			timers.RemoveAll(t => t.due <= Time.time);
			foreach (var timer in due)
				timer.act();
			foreach (var type in new[] { EventType.Layout, EventType.Repaint }) {
				Event.current = new Event { type = type };
				GUI.drawn.Clear();
				foreach (var script in Scripts())
					Call(script, "OnGUI");
			}
			Input.before = new HashSet<KeyCode>(Input.held);
			if (Application.requested is int level) {
				Application.requested = null;
				Clear();
				Application.loadedLevel = level;
				loadScene(level);
			}
		}

		/// <summary>Destroys every object of the scene and drops what was pending.</summary>
		public static void Clear() {
			foreach (var gameObject in scene.ToList())
				gameObject.Remove();
			timers.Clear();
		}

		// Checked as each script's turn comes, so a script hidden earlier in the pass is skipped.
		static IEnumerable<MonoBehaviour> Scripts() {
			return scene.ToList().SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(s => s.isActiveAndEnabled);
		}

		/// <summary>
		/// Calls a method of the script by name, running it as a coroutine where it is one; false
		/// where the class has no such method. What the script throws is logged.
		/// </summary>
		internal static bool Call(MonoBehaviour script, string method) {
			var found = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (found == null)
				return false;
			try {
				if (found.Invoke(script, null) is System.Collections.IEnumerator routine)
					script.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) {
				Debug.Log(e.InnerException);
			}
			return true;
		}
	}

	public static class Application {
		public static int loadedLevel;
		internal static int? requested;

		public static void LoadLevel(int index) {
			requested = index;
		}
	}

	public static class Time {
		public static float timeScale = 1;
		/// <summary>Scaled game time since the run began.</summary>
		public static float time;
		public static float deltaTime { get { return Engine.step * timeScale; } }
	}

	public static class Screen {
		public static int width = 1280;
		public static int height = 800;
	}

	/// <summary>The host sets each frame's held keys, touches (origin bottom left) and GUI click (origin top left).</summary>
	public static class Input {
		public static HashSet<KeyCode> held = new HashSet<KeyCode>();
		public static List<Touch> touches = new List<Touch>();
		public static Vector2? click;
		internal static HashSet<KeyCode> before = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !before.Contains(key); }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs {
		public static readonly SortedDictionary<string, object> stored = new SortedDictionary<string, object>();

		public static void SetInt(string key, int value) { stored[key] = value; }
		public static int GetInt(string key) { return stored.TryGetValue(key, out var value) && value is int number ? number : 0; }
		public static void SetString(string key, string value) { stored[key] = value; }
		public static string GetString(string key) { return stored.TryGetValue(key, out var value) && value is string text ? text : ""; }
		public static void Save() { }
	}

	/// <summary>The event that the current OnGUI call handles.</summary>
	public class Event {
		public static Event current;
		public EventType type;
	}

	/// <summary>Draws nothing: records each call of the frame's last pass for the host to read.</summary>
	public static class GUI {
		public static GUISkin skin;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static readonly List<(string kind, string what, Rect rect)> drawn = new List<(string kind, string what, Rect rect)>();

		public static void Box(Rect position, string text, GUIStyle style) {
			drawn.Add(("Box", style.name, position));
		}

		/// <summary>The frame's click is answered once, in the Repaint pass.</summary>
		public static bool Button(Rect position, string text, GUIStyle style) {
			drawn.Add(("Button", style.name, position));
			return Event.current.type == EventType.Repaint && Input.click is Vector2 click && position.Contains(click);
		}

		public static void DrawTexture(Rect position, Texture image) {
			drawn.Add(("DrawTexture", image.name, position));
		}
	}

	public class GUISkin : Object {
		public GUIStyle[] customStyles;
	}

	public class GUIStyle {
		public string name;
		public int fontSize;
	}

	public static class Debug {
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	public static class Random {
		static readonly System.Random generator = new System.Random();

		public static int Range(int min, int max) { return generator.Next(min, max); }
	}

	/// <summary>The device's activity indicator: the calls are recorded for the host to read.</summary>
	public static class Handheld {
		public static AndroidActivityIndicatorStyle? activityIndicatorStyle;
		public static bool activityIndicatorStarted;

		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { activityIndicatorStyle = style; }
		public static void StartActivityIndicator() { activityIndicatorStarted = true; }
	}

	public class WaitForSeconds {
		public readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponent : Attribute {
		public RequireComponent(Type requiredComponent) { }
	}

	public enum KeyCode { C, O, V, X, Escape }
	public enum PlayMode { StopSameLayer, StopAll }
	public enum WrapMode { Once, Loop, ClampForever }
	public enum AndroidActivityIndicatorStyle { Large }
	public enum EventType { Layout, Repaint }

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeAll = 126 }
}
