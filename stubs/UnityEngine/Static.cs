// Stand-in for the Unity engine: time, input, saved prefs, scene loads, resources and the cursor.
using System.Collections.Generic;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;
	}

	public enum KeyCode { Return, Escape, Z, M, P, Alpha0, Alpha1, Alpha9 }

	// Keys and buttons are held by name; the host sets them each frame.
	public static class Input {
		public static bool GetKey(KeyCode k) { return Engine.held.Contains(k.ToString()); }
		public static bool GetKeyDown(KeyCode k) { return GetButtonDown(k.ToString()); }
		public static bool GetButton(string n) { return Engine.held.Contains(n); }
		public static bool GetButtonDown(string n) { return Engine.held.Contains(n) && !Engine.washeld.Contains(n); }
		public static float GetAxis(string n) { return Engine.axes.TryGetValue(n, out var v) ? v : 0; }
	}

	public static class PlayerPrefs {
		internal static Dictionary<string, int> prefs = new Dictionary<string, int>();
		public static void SetInt(string key, int v) { prefs[key] = v; }
		public static int GetInt(string key) { return prefs.TryGetValue(key, out var v) ? v : 0; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Application {
		// The last call in a frame wins; the scene is replaced at the end of the frame.
		public static void LoadLevel(string name) { Engine.next = name; }
	}

	public static class Resources {
		public static Object Load(string name) { return Engine.resources.TryGetValue(name, out var o) ? o : null; }
	}

	public static class Cursor {
		public static bool visible = true;
	}
}
