// A stand-in for the Unity engine: the frame loop, time, input, preferences and the application.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	// Not Unity's API: the host's side, what the engine's player does in Unity (load scenes, run
	// frames, pass input in, show what GUI drew).
	public static class Engine {
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		internal static float time;
		internal static string levelToLoad;

		public static Action<string> BuildLevel;
		public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
		public static readonly Dictionary<string, bool> Buttons = new Dictionary<string, bool>();
		public static (float x, float y)? Click;
		public static readonly List<string> Drawn = new List<string>();
		public static bool Quitting;

		// A GameObject that the frame loop does not run, as an asset is in Unity.
		public static GameObject Prefab(string name) {
			var prefab = new GameObject(name);
			scene.Remove(prefab);
			return prefab;
		}

		public static void Load(string level) {
			foreach (var gameObject in scene.ToList()) Remove(gameObject);
			routines.Clear();
			doomed.Clear();
			Application.loadedLevelName = level;
			BuildLevel(level);
		}

		public static void Frame(float step) {
			Time.deltaTime = step * Time.timeScale;
			time += Time.deltaTime;
			var waiting = routines.ToList();
			var behaviours = Object.FindObjectsOfType(typeof(MonoBehaviour)).Cast<MonoBehaviour>().ToList();
			Func<MonoBehaviour, bool> running = b => b.started && b.enabled && b != null;
			foreach (var behaviour in behaviours.Where(b => !b.started && b.enabled && b != null)) {
				behaviour.started = true;
				Call(behaviour, "Start");
			}
			foreach (var behaviour in behaviours.Where(running)) Call(behaviour, "Update");
			foreach (var coroutine in waiting) coroutine.Step();
			routines.RemoveAll(c => c.done);
			Drawn.Clear();
			foreach (var behaviour in behaviours.Where(running)) Call(behaviour, "OnGUI");
			Click = null;
			foreach (var due in doomed.Where(d => d.Value <= time).ToList()) {
				doomed.Remove(due);
				Remove(due.Key);
			}
			if (levelToLoad != null) {
				string level = levelToLoad;
				levelToLoad = null;
				Load(level);
			}
		}

		static void Remove(Object obj) {
			if (obj is GameObject gameObject) {
				scene.Remove(gameObject);
				foreach (var part in gameObject.components) part.destroyed = true;
			} else if (obj is Component part) {
				part.gameObject.components.Remove(part);
			}
			obj.destroyed = true;
		}

		// Calls a message such as Start or Update, of any access; a Start that yields runs as a coroutine.
		internal static void Call(Component part, string message) {
			var method = part.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
			if (method?.Invoke(part, null) is System.Collections.IEnumerator routine) ((MonoBehaviour)part).StartCoroutine(routine);
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public static class Input {
		public static float GetAxis(string axisName) { return Engine.Axes.TryGetValue(axisName, out float value) ? value : 0; }
		public static bool GetButton(string buttonName) { return Engine.Buttons.TryGetValue(buttonName, out bool down) && down; }
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public static void SetInt(string key, int value) { values[key] = value; }
		public static int GetInt(string key) { return values.TryGetValue(key, out int value) ? value : 0; }
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }

		// The scene is cleared and the host builds the level at the end of the frame.
		public static void LoadLevel(string name) {
			Console.WriteLine("load level " + name);
			Engine.levelToLoad = name;
		}
		public static void OpenURL(string url) { Console.WriteLine("open " + url); }
		public static void Quit() {
			Console.WriteLine("quit");
			Engine.Quitting = true;
		}
	}

	public static class Screen {
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
	}

	public static class Debug {
		public static void DrawRay(Vector3 start, Vector3 dir) { }
	}
}
