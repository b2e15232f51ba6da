// Stand-in for Unity's player loop: the host (the console player or a test) registers scenes and
// prefabs and drives frames; this runs the scripts' messages, coroutines, invokes, physics steps,
// destruction and scene loading as Unity would. Errors in script calls are logged and counted.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public class AsyncOperation : YieldInstruction
	{
		internal bool done;
		public bool isDone { get { return done; } }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal IEnumerator Root;
		internal string methodName;
		internal bool done;
		internal float waitUntil;
		internal object waitFor;
		internal int lastFrame;
	}

	public static class Engine
	{
		internal class Invocation { public MonoBehaviour owner; public string method; public float time, repeat; }

		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static int templateDepth, loadingDepth;
		static List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
		static Dictionary<string, GameObject> loadedPrefabs = new Dictionary<string, GameObject>();
		static string pendingScene;
		static AsyncOperation pendingOp;
		static double fixedTime;

		/// <summary>Where log lines go (the console by default).</summary>
		public static Action<string> output = Console.WriteLine;
		/// <summary>Every line logged since the last reset.</summary>
		public static List<string> log = new List<string>();
		public static int errorCount;
		public static bool quitRequested;
		public static int frameCount;
		public static string sceneName = "";
		/// <summary>Raised by Reset, for stand-ins that keep state of their own.</summary>
		public static event Action Resetting;

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		public static void RegisterPrefab(string path, Func<GameObject> build) { prefabs[path] = build; }

		/// <summary>Builds a template (a prefab held by a field): not in the scene, not found, not updated.</summary>
		public static GameObject Template(Func<GameObject> build)
		{
			templateDepth++;
			try { return build(); }
			finally { templateDepth--; }
		}

		internal static GameObject LoadPrefab(string path)
		{
			GameObject go;
			if (!loadedPrefabs.TryGetValue(path, out go) && prefabs.ContainsKey(path))
				loadedPrefabs[path] = go = Template(prefabs[path]);
			return go;
		}
		internal static IEnumerable<string> PrefabPaths { get { return prefabs.Keys; } }

		/// <summary>Fresh state: no objects, time 0, empty prefs, no errors.</summary>
		public static void Reset()
		{
			if (Resetting != null) Resetting();
			foreach (GameObject g in roots.ToList()) DestroyNow(g);
			roots.Clear(); invokes.Clear(); coroutines.Clear(); toDestroy.Clear(); loadedPrefabs.Clear(); log.Clear();
			pendingScene = null; pendingOp = null; errorCount = 0; quitRequested = false; frameCount = 0; fixedTime = 0; sceneName = "";
			Time.Reset(); Input.Reset(); PlayerPrefs.Reset(); Physics.Reset();
		}

		internal static void Print(string line) { log.Add(line); if (output != null) output(line); }

		/// <summary>Runs frames (0.02 s each) for the given seconds of unscaled time.</summary>
		public static void Run(float seconds)
		{
			int n = (int)Math.Round(seconds / 0.02);
			for (int i = 0; i < n && !quitRequested; i++) Frame();
		}

		public static void Frame()
		{
			frameCount++;
			Time.Advance();
			// A behaviour that becomes active during the start pass starts in it too, before the Updates.
			for (bool started = true; started; )
			{
				started = false;
				foreach (Behaviour b in Live())
					if (!b.started && b.isActiveAndEnabled && !b.destroyed) { b.started = started = true; Call(b, "Start", null); }
			}
			fixedTime += Time.deltaTime;
			while (fixedTime >= Time.fixedDeltaTime - 1e-6)
			{
				fixedTime -= Time.fixedDeltaTime;
				Time.inFixed = true;
				foreach (Behaviour b in Live()) if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, "FixedUpdate", null);
				Physics.Step();
				Time.inFixed = false;
			}
			foreach (Behaviour b in Live()) if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, "Update", null);
			RunInvokes();
			RunCoroutines();
			foreach (Behaviour b in Live()) if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, "LateUpdate", null);
			EndOfFrame();
		}

		static void EndOfFrame()
		{
			Input.EndFrame();
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				BuildScene(name);
				if (pendingOp != null) { pendingOp.done = true; pendingOp = null; }
			}
			// After the load, so that an object destroyed in its Awake never starts.
			foreach (KeyValuePair<Object, float> d in toDestroy.ToList())
				if (d.Value <= Time.time) { toDestroy.Remove(d); DestroyNow(d.Key); }
			PlayerPrefs.SaveIfDirty();
		}

		internal static void RequestScene(string name, AsyncOperation op)
		{
			if (!scenes.ContainsKey(name))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			pendingScene = name;
			pendingOp = op;
		}

		/// <summary>Destroys what is not kept and builds the named scene now.</summary>
		public static void BuildScene(string name)
		{
			foreach (GameObject g in roots.ToList())
				if (!g.keepOnLoad && (g.hideFlags & HideFlags.DontSave) == 0) DestroyNow(g);
			toDestroy.RemoveAll(d => d.Key.destroyed);
			sceneName = name;
			Print("[scene] " + name);
			Loading(scenes[name]);
		}

		/// <summary>Runs a builder with Awake held back until its objects are wired, as a scene load does.</summary>
		public static void Loading(Action build)
		{
			List<GameObject> before = roots.ToList();
			loadingDepth++;
			try { build(); }
			catch (Exception e) { Debug.LogException(e); }
			finally { loadingDepth--; }
			if (loadingDepth == 0)
				foreach (GameObject g in roots.Except(before).ToList()) AwakenTree(g);
		}

		internal static IEnumerable<GameObject> AllObjects()
		{
			Stack<Transform> stack = new Stack<Transform>();
			foreach (GameObject g in roots.ToList())
			{
				stack.Push(g.transform);
				while (stack.Count > 0)
				{
					Transform t = stack.Pop();
					if (t.destroyed) continue;
					yield return t.gameObject;
					for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
				}
			}
		}

		static List<Behaviour> Live()
		{
			List<Behaviour> list = new List<Behaviour>();
			foreach (GameObject g in AllObjects())
				if (g.activeInHierarchy) list.AddRange(g.components.OfType<Behaviour>());
			return list;
		}

		// ---- life cycle ----
		internal static void Awaken(Behaviour b)
		{
			if (loadingDepth > 0 || b.destroyed) return;
			if (!b.awoken) { b.awoken = true; Call(b, "Awake", null); }
			if (b.enabled && !b.enabledNow && !b.destroyed && b.go.activeInHierarchy) { b.enabledNow = true; Call(b, "OnEnable", null); }
		}

		internal static void AwakenTree(GameObject g)
		{
			if (!g.activeInHierarchy) return;
			foreach (Behaviour b in g.components.OfType<Behaviour>().ToList()) Awaken(b);
			foreach (Transform c in g.transform.children.ToList()) AwakenTree(c.gameObject);
		}

		internal static void ActivationChanged(GameObject g, bool nowActive)
		{
			if (nowActive) { AwakenTree(g); return; }
			foreach (Behaviour b in g.GetComponentsInChildren<Behaviour>(true))
			{
				if (b.enabledNow) { b.enabledNow = false; Call(b, "OnDisable", null); }
				coroutines.RemoveAll(c => c.owner == b);
			}
		}

		internal static void SetEnabled(Behaviour b, bool on)
		{
			if (on) Awaken(b);
			else if (b.enabledNow) { b.enabledNow = false; Call(b, "OnDisable", null); }
		}

		internal static void ScheduleDestroy(Object obj, float delay) { toDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject g = obj as GameObject;
			if (g != null)
			{
				foreach (Transform c in g.transform.children.ToList()) DestroyNow(c.gameObject);
				foreach (Component c in g.components.ToList()) DestroyNow(c);
				g.destroyed = true;
				if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
				roots.Remove(g);
				return;
			}
			Component comp = obj as Component;
			if (comp is Behaviour)
			{
				Behaviour b = (Behaviour)comp;
				if (b.enabledNow) { b.enabledNow = false; Call(b, "OnDisable", null); }
				if (b.awoken) Call(b, "OnDestroy", null);
				coroutines.RemoveAll(c => c.owner == b);
				invokes.RemoveAll(i => i.owner == b);
			}
			obj.destroyed = true;
			if (comp != null && !(comp is Transform)) comp.go.components.Remove(comp);
		}

		// ---- messages ----
		static Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		internal static MethodInfo FindMethod(Type type, string name)
		{
			Dictionary<string, MethodInfo> byName;
			if (!methods.TryGetValue(type, out byName)) methods[type] = byName = new Dictionary<string, MethodInfo>();
			MethodInfo m;
			if (byName.TryGetValue(name, out m)) return m;
			for (Type t = type; t != null && t != typeof(Behaviour) && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
			return byName[name] = m;
		}

		/// <summary>Calls a message on a behaviour if it has it; an IEnumerator result runs as a coroutine.</summary>
		internal static bool Call(Behaviour b, string name, object value)
		{
			MethodInfo m = FindMethod(b.GetType(), name);
			if (m == null) return false;
			object result = Invoke(b, m, value);
			if (result is IEnumerator && b is MonoBehaviour) StartCoroutine((MonoBehaviour)b, (IEnumerator)result, name);
			return true;
		}

		internal static object CallMethod(Behaviour b, string name, object value)
		{
			MethodInfo m = FindMethod(b.GetType(), name);
			if (m == null) { Debug.LogError("Method " + name + " not found on " + b.GetType().Name); return null; }
			return Invoke(b, m, value);
		}

		static object Invoke(Behaviour b, MethodInfo m, object value)
		{
			try
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0) return m.Invoke(b, null);
				if (value != null && !ps[0].ParameterType.IsInstanceOfType(value))
					value = Convert.ChangeType(value, ps[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture);
				return m.Invoke(b, new object[] { value });
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (Exception e) { Debug.LogException(e); }
			return null;
		}

		// ---- invokes and coroutines ----
		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			invokes.Add(new Invocation { owner = owner, method = method, time = Time.time + time, repeat = repeat });
		}

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToList())
			{
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (Time.time + 1e-5f < i.time || !invokes.Contains(i)) continue;
				if (i.repeat > 0) i.time += i.repeat;
				else invokes.Remove(i);
				CallMethod(i.owner, i.method, null);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName = null)
		{
			if (routine == null) return null;
			Coroutine c = new Coroutine { owner = owner, Root = routine, methodName = methodName, lastFrame = frameCount };
			c.stack.Push(routine);
			if (!owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return c;
			}
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine c in coroutines.Where(c => c.owner == owner && which(c)).ToList()) { c.done = true; coroutines.Remove(c); }
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.done || c.owner.destroyed) { coroutines.Remove(c); continue; }
				if (c.lastFrame == frameCount || !coroutines.Contains(c)) continue;
				if (c.waitFor is Coroutine && !((Coroutine)c.waitFor).done) continue;
				if (c.waitFor is AsyncOperation && !((AsyncOperation)c.waitFor).done) continue;
				if (Time.time + 1e-5f < c.waitUntil) continue;
				c.lastFrame = frameCount;
				Step(c);
			}
		}

		static void Step(Coroutine c)
		{
			c.waitFor = null;
			c.waitUntil = 0;
			while (c.stack.Count > 0)
			{
				IEnumerator top = c.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); moved = false; c.stack.Clear(); break; }
				if (c.done) return;
				if (!moved) { c.stack.Pop(); continue; }
				object cur = top.Current;
				if (cur is IEnumerator) { c.stack.Push((IEnumerator)cur); continue; }
				if (cur is WaitForSeconds) c.waitUntil = Time.time + ((WaitForSeconds)cur).seconds;
				else if (cur is Coroutine || cur is AsyncOperation) c.waitFor = cur;
				return;
			}
			c.done = true;
			coroutines.Remove(c);
		}

		// ---- Instantiate ----
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
		{
			GameObject src = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy;
			loadingDepth++;
			try
			{
				copy = CopyTree(src, map);
				copy.name = src.name + "(Clone)";
				foreach (KeyValuePair<object, object> pair in map.ToList())
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
				if (parent != null) copy.transform.SetParent(parent, false);
				if (position.HasValue) copy.transform.position = position.Value;
				if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			}
			finally { loadingDepth--; }
			if (loadingDepth == 0) AwakenTree(copy);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			map[src] = g;
			g.tag = src.tag; g.layer = src.layer; g.hideFlags = src.hideFlags;
			g.SetActive(src.activeSelf);
			Transform st = src.transform, t = g.transform;
			map[st] = t;
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			if (st is RectTransform) { ((RectTransform)t).sizeDelta = ((RectTransform)st).sizeDelta; ((RectTransform)t).pivot = ((RectTransform)st).pivot; }
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = g;
				g.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in st.children) CopyTree(child.gameObject, map).transform.SetParent(t, false);
			return g;
		}

		static readonly HashSet<Type> engineBases = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			bool stub = from.GetType().Assembly == typeof(Engine).Assembly;
			for (Type t = from.GetType(); t != null && !engineBases.Contains(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool serialized = (f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute), false)) || f.IsDefined(typeof(SerializeField), false);
					if (stub || serialized) f.SetValue(to, CopyValue(f.GetValue(from), map, stub));
				}
		}

		static object CopyValue(object v, Dictionary<object, object> map, bool stub)
		{
			if (v == null) return null;
			object mapped;
			if (map.TryGetValue(v, out mapped)) return mapped;
			Type t = v.GetType();
			if (v is Object || t.IsPrimitive || v is string || t.IsEnum || v is Delegate) return v;
			if (v is Array)
			{
				Array a = (Array)v, n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, stub), i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)v, n = (IList)Activator.CreateInstance(t);
				foreach (object o in l) n.Add(CopyValue(o, map, stub));
				return n;
			}
			if (!stub && (t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false)) && !t.Namespace.StartsWith("System"))
			{
				object n = t.IsValueType ? v : Activator.CreateInstance(t, true);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					f.SetValue(n, CopyValue(f.GetValue(v), map, stub));
				return n;
			}
			// Any other reference value, such as a Dictionary or HashSet, is shared by the
			// original and the clone. Unity does not serialize those types, so a Unity clone keeps
			// the value its own field initializer made.
			return v;
		}
	}
}
