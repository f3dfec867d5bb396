// Stand-in for Unity's Input, Time, Screen, PlayerPrefs, Application, Debug and Resources:
// the host sets the keys held each frame and registers the assets that Resources hands out.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

	public enum KeyCode {
		A, D, F, G, H, I, J, K, L, S, T, W,
		UpArrow, DownArrow, LeftArrow, RightArrow,
		Return, Backslash, Comma, Period, LeftShift, RightShift, Alpha7
	}

	public static class Input {
		static HashSet<KeyCode> next = new HashSet<KeyCode>(), held = new HashSet<KeyCode>(), last = new HashSet<KeyCode>();

		// The keys held from the next frame on.
		public static void SetKeys (IEnumerable<KeyCode> keys) {
			next = new HashSet<KeyCode>(keys);
		}

		// A KeyCode's name, or a digit for its Alpha key.
		public static KeyCode ParseKey (string name) {
			return (KeyCode)Enum.Parse(typeof(KeyCode), name.Length == 1 && char.IsDigit(name[0]) ? "Alpha" + name : name, true);
		}

		internal static void NextFrame () {
			last = held;
			held = new HashSet<KeyCode>(next);
		}

		public static bool GetKey (KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown (KeyCode key) { return held.Contains(key) && !last.Contains(key); }
		public static bool GetKeyUp (KeyCode key) { return !held.Contains(key) && last.Contains(key); }
		public static bool GetKeyUp (string name) { return GetKeyUp(ParseKey(name)); }
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Screen {
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;

		public static void SetResolution (int width, int height, bool fullscreen) {
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, string> strings = new Dictionary<string, string>();

		public static string GetString (string key, string defaultValue = "") {
			string value;
			return strings.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetString (string key, string value) {
			strings[key] = value;
		}
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }
		public static string dataPath { get { return Path.Combine(AppContext.BaseDirectory, "Assets"); } }

		// The level loads at the end of the frame.
		public static void LoadLevel (string name) {
			Engine.pendingLevel = name;
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.Error.WriteLine(message);
		}
	}

	public static class Resources {
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		// For the host: makes an asset loadable under a path such as "Sounds/Jump/Jump".
		public static void Register (string path, Object asset) {
			assets[path] = asset;
		}

		public static Object Load (string path, Type type) {
			Object asset;
			return assets.TryGetValue(path, out asset) && type.IsInstanceOfType(asset) ? asset : null;
		}

		public static T[] LoadAll<T> (string folder) where T : Object {
			List<T> found = new List<T>();
			foreach (KeyValuePair<string, Object> a in assets)
				if (Path.GetDirectoryName(a.Key) == folder && a.Value is T)
					found.Add((T)a.Value);
			return found.ToArray();
		}
	}
}
