// Stand-in for Unity's static services: Time, Input, Screen, Application, Resources, PlayerPrefs
// (kept in a file when the host names one), Debug and SleepTimeout.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		static float scaledTime, step;
		internal static bool inFixed;
		public static float timeScale = 1;
		public static float time { get { return scaledTime; } }
		public static float deltaTime { get { return inFixed ? fixedDeltaTime * timeScale : step; } }
		public static float smoothDeltaTime { get { return step; } }
		public static float fixedDeltaTime = 0.02f;
		public static int frameCount { get { return Engine.frameCount; } }
		/// <summary>
		/// Each frame advances by a fixed 0.02 seconds times timeScale, unlike Unity, where
		/// deltaTime follows the real time the frame took.
		/// </summary>
		internal static void Advance() { step = 0.02f * timeScale; scaledTime += step; }
		internal static void Reset() { scaledTime = 0; step = 0; timeScale = 1; inFixed = false; }
	}

	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>(), release = new HashSet<KeyCode>();
		public static Vector3 acceleration;
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

		/// <summary>Host: the key goes down before the next frame (and stays held until Release).</summary>
		public static void Press(KeyCode key) { if (held.Add(key)) down.Add(key); }
		/// <summary>Host: the key comes up before the next frame.</summary>
		public static void Release(KeyCode key) { if (held.Remove(key)) up.Add(key); }
		/// <summary>Host: down for one frame, up on the next.</summary>
		public static void Tap(KeyCode key) { Press(key); release.Add(key); }
		internal static void EndFrame()
		{
			down.Clear(); up.Clear();
			foreach (KeyCode k in release) Release(k);
			release.Clear();
		}
		internal static void Reset() { held.Clear(); down.Clear(); up.Clear(); release.Clear(); acceleration = Vector3.zero; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1, SystemSetting = -2;
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static int sleepTimeout;
	}

	public static class Application
	{
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate = -1;
		[Obsolete("use SceneManager.LoadScene")]
		public static void LoadLevel(string name) { Engine.RequestScene(name, null); }
		[Obsolete("use SceneManager.LoadSceneAsync")]
		public static AsyncOperation LoadLevelAsync(string name) { AsyncOperation op = new AsyncOperation(); Engine.RequestScene(name, op); return op; }
		/// <summary>
		/// Quit only prints and raises the engine's quit flag, and OpenURL only prints the link,
		/// while Unity ends the player and opens the link in a browser.
		/// </summary>
		public static void Quit() { Engine.Print("[quit]"); Engine.quitRequested = true; }
		public static void OpenURL(string url) { Engine.Print("[url] " + url); }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Engine.LoadPrefab(path); }
		public static T Load<T>(string path) where T : Object { GameObject g = Engine.LoadPrefab(path); return g == null ? null : g as T ?? g.GetComponent<T>(); }
		public static T[] LoadAll<T>(string path) where T : Object
		{
			return Engine.PrefabPaths.Where(p => p.StartsWith(path + "/") && p.IndexOf('/', path.Length + 1) < 0).OrderBy(p => p, StringComparer.Ordinal)
				.Select(p => Load<T>(p)).Where(o => o != null).ToArray();
		}
		public static Object[] LoadAll(string path) { return LoadAll<GameObject>(path); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object>();
		static bool dirty;
		static string file;

		/// <summary>Host: keeps the prefs in this file, loading what it holds now.</summary>
		public static void UseFile(string path)
		{
			file = path;
			prefs.Clear();
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] p = line.Split('\t');
				if (p.Length < 3) continue;
				string key = Uri.UnescapeDataString(p[1]), val = Uri.UnescapeDataString(p[2]);
				if (p[0] == "i") prefs[key] = int.Parse(val, CultureInfo.InvariantCulture);
				else if (p[0] == "f") prefs[key] = float.Parse(val, CultureInfo.InvariantCulture);
				else prefs[key] = val;
			}
		}
		public static void Save()
		{
			dirty = false;
			// When no file has been named through UseFile, prefs live in memory only and Save
			// writes nothing, unlike Unity, which keeps them on disk.
			if (file == null) return;
			File.WriteAllLines(file, prefs.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p =>
				(p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(p.Key) + "\t" +
				Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
		}
		internal static void SaveIfDirty() { if (dirty) Save(); }
		internal static void Reset() { prefs.Clear(); file = null; dirty = false; }
		/// <summary>Host: every key and value, sorted, for the player's `prefs` command.</summary>
		public static IEnumerable<KeyValuePair<string, object>> All { get { return prefs.OrderBy(p => p.Key, StringComparer.Ordinal); } }

		public static int GetInt(string key, int defaultValue = 0) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { object v; return prefs.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { object v; return prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; dirty = true; }
		public static void SetFloat(string key, float value) { prefs[key] = value; dirty = true; }
		public static void SetString(string key, string value) { prefs[key] = value; dirty = true; }
		public static void DeleteAll() { prefs.Clear(); dirty = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(Convert.ToString(message, CultureInfo.InvariantCulture)); }
		/// <summary>
		/// The context argument is ignored in this stub, while Unity uses it to pick the object
		/// highlighted in the editor.
		/// </summary>
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Engine.Print("[warning] " + message); }
		public static void LogError(object message) { Engine.errorCount++; Engine.Print("[error] " + message); }
		public static void LogException(Exception e) { LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
	}
}
