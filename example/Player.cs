// The console player's commands: each runs the frame loop as a player's input would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Player
{
	/// <summary>Fresh engine, every scene and prefab registered, prefs in the file (none: in memory), at SceneSplash.</summary>
	public static void Start(string prefsFile)
	{
		Engine.Reset();
		foreach (Type t in typeof(Player).Assembly.GetTypes())
		{
			MethodInfo build = t.GetMethod("Build", BindingFlags.Public | BindingFlags.Static, null, Type.EmptyTypes, null);
			if (t.Name.StartsWith("Scene") && build != null) Engine.RegisterScene(t.Name, (Action)Delegate.CreateDelegate(typeof(Action), build));
			MethodInfo prefabs = t.GetMethod("RegisterPrefabs", BindingFlags.Public | BindingFlags.Static, null, Type.EmptyTypes, null);
			if (prefabs != null) prefabs.Invoke(null, null);
		}
		if (prefsFile != null) PlayerPrefs.UseFile(prefsFile);
		Application.LoadLevel("SceneSplash");
		Engine.Frame();
	}

	/// <summary>Runs one command; false once the game has quit.</summary>
	public static bool Execute(string line)
	{
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#")) return !Engine.quitRequested;
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		string rest = w.Length > 2 ? string.Join(" ", w.Skip(2)) : "";
		try
		{
			switch (w[0])
			{
				case "load": Application.LoadLevel(w[1]); Engine.Frame(); Engine.Frame(); break;
				case "wait": Engine.Run(Float(w[1])); break;
				case "click": Click(Target(w[1]), w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null); break;
				case "type": { InputField field = Target(w[1]).GetComponent<InputField>(); field.text = rest; field.onEndEdit.Invoke(rest); Engine.Frame(); break; }
				case "slide": Target(w[1]).GetComponent<Slider>().value = Float(w[2]); Engine.Frame(); break;
				case "press": Pointer(Target(w[1]), "down", Vector2.zero); break;
				case "release": Pointer(Target(w[1]), "up", Vector2.zero); break;
				case "drag": Pointer(Target(w[1]), "drag", new Vector2(Float(w[2]), Float(w[3]))); break;
				case "key": Input.Tap(Key(w[1])); Engine.Frame(); break;
				case "hold": Input.Press(Key(w[1])); Engine.Frame(); break;
				case "unhold": Input.Release(Key(w[1])); Engine.Frame(); break;
				case "tilt": Input.acceleration = new Vector3(Float(w[1]), 0, 0); Engine.Frame(); break;
				case "show": Print(Screen()); break;
				case "prefs": foreach (KeyValuePair<string, object> p in PlayerPrefs.All) Print(p.Key + " = " + Convert.ToString(p.Value, CultureInfo.InvariantCulture)); break;
				case "quit": Application.Quit(); break;
				default: Print("[player] unknown command: " + w[0]); break;
			}
		}
		catch (PlayerException e) { Print("[player] " + e.Message); }
		catch (IndexOutOfRangeException) { Print("[player] missing argument: " + line); }
		catch (FormatException) { Print("[player] bad number: " + line); }
		return !Engine.quitRequested;
	}

	class PlayerException : Exception { public PlayerException(string m) : base(m) { } }

	static void Print(string s) { if (Engine.output != null) Engine.output(s); }
	static float Float(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
	static KeyCode Key(string s)
	{
		KeyCode k;
		if (!Enum.TryParse(s, true, out k)) throw new PlayerException("unknown key " + s);
		return k;
	}

	/// <summary>An active object by name, else by tag.</summary>
	public static GameObject Target(string name)
	{
		GameObject g = GameObject.Find(name) ?? GameObject.FindGameObjectWithTag(name);
		if (g == null) throw new PlayerException("no active object " + name);
		return g;
	}

	static void Click(GameObject g, string method, string arg)
	{
		foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour>())
		{
			MethodInfo m = b.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
				.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
			if (m == null) continue;
			object[] args = arg == null ? null : new[] { ParseArg(arg, m.GetParameters()[0].ParameterType) };
			try { m.Invoke(b, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			Engine.Frame();
			return;
		}
		throw new PlayerException(g.name + " has no public " + method);
	}

	static object ParseArg(string arg, Type type)
	{
		if (type == typeof(string)) return arg;
		if (type.IsEnum) return Enum.Parse(type, arg, true);
		if (type == typeof(GameObject)) return Target(arg);
		return Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
	}

	static void Pointer(GameObject g, string phase, Vector2 delta)
	{
		PointerEventData data = new PointerEventData(null) { delta = delta };
		foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour>())
		{
			if (phase == "down" && b is IPointerDownHandler) ((IPointerDownHandler)b).OnPointerDown(data);
			if (phase == "up" && b is IPointerUpHandler) ((IPointerUpHandler)b).OnPointerUp(data);
			if (phase == "drag" && b is IDragHandler) ((IDragHandler)b).OnDrag(data);
		}
		if (phase != "drag") g.SendMessage(phase == "down" ? "OnMouseDown" : "OnMouseUp", SendMessageOptions.DontRequireReceiver);
		Engine.Frame();
	}

	/// <summary>The screen: scene, active panels, texts, text meshes, sliders, the sounds playing and those played once since the last call.</summary>
	public static string Screen()
	{
		List<string> lines = new List<string> { "== " + Engine.sceneName + " ==" };
		List<GameObject> live = UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).ToList();
		string panels = string.Join(", ", live.Where(g => g.name.StartsWith("Panel")).Select(g => g.name));
		if (panels.Length > 0) lines.Add("panels: " + panels);
		foreach (GameObject g in live)
		{
			Text t = g.GetComponent<Text>();
			if (t != null && t.enabled) lines.Add(g.name + ": " + t.text);
			TextMesh m = g.GetComponent<TextMesh>();
			if (m != null) lines.Add(g.name + ": " + m.text);
			Slider s = g.GetComponent<Slider>();
			if (s != null) lines.Add(g.name + " [" + s.value.ToString("0.##", CultureInfo.InvariantCulture) + "]");
			List<string> once = new List<string>();
			foreach (AudioSource a in g.GetComponents<AudioSource>())
			{
				if (a.isPlaying) lines.Add(g.name + " plays " + a.clip.name + (a.loop ? " (loop)" : "") + " at " + a.volume.ToString("0.##", CultureInfo.InvariantCulture));
				once.AddRange(a.oneShots.Where(c => c != null).Select(c => c.name));
				a.oneShots.Clear();
			}
			if (once.Count > 0) lines.Add(g.name + " played " + string.Join(", ", once));
		}
		return string.Join("\n", lines);
	}
}
