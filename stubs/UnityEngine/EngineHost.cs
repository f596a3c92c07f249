// Stand-in for the Unity engine's player loop (EngineHost: the host runs frames), Time, Input and Screen: plain, lets the game's code run; no renderer, no editor.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static List<GameObject> s_objects = new List<GameObject>();
		internal static List<KeyValuePair<Object, float>> s_destroys = new List<KeyValuePair<Object, float>>();
		internal struct Invocation { public MonoBehaviour target; public string method; public float due; }
		internal static List<Invocation> s_invokes = new List<Invocation>();
		// Exceptions thrown by scripts since the last Reset (Unity logs them and goes on).
		public static int exceptionCount;
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> s_methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		// One frame: time, due Invokes, Start, FixedUpdate, Update, animations, LateUpdate,
		// physics and triggers, end-of-frame destroys, then the input edges are cleared.
		public static void Step(float deltaTime)
		{
			Time.unscaledDeltaTime = deltaTime;
			Time.unscaledTime += deltaTime;
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;

			var due = s_invokes.FindAll(i => i.due <= Time.time);
			due.Sort((a, b) => a.due.CompareTo(b.due));
			foreach (Invocation i in due)
			{
				int at = s_invokes.IndexOf(i);
				if (at < 0) continue;
				s_invokes.RemoveAt(at);
				if (!i.target.m_destroyed) Call(i.target, i.method);
			}

			List<MonoBehaviour> scripts = Scripts();
			foreach (MonoBehaviour mb in scripts)
				if (mb.m_onEnabled && !mb.m_started) { mb.m_started = true; Call(mb, "Start"); }
			scripts = Scripts();
			// FixedUpdate runs once per frame here, whatever fixedDeltaTime is, unlike Unity,
			// which calls it at fixed intervals, zero or more times per frame.
			if (Time.deltaTime > 0f) Run(scripts, "FixedUpdate");
			Run(scripts, "Update");
			foreach (GameObject go in s_objects.ToArray())
				if (go.IsLive) foreach (Animation a in go.GetComponents<Animation>()) a.Advance(Time.deltaTime);
			Run(scripts, "LateUpdate");
			// Physics and its trigger callbacks run after LateUpdate in this stub, unlike Unity,
			// which runs them in the fixed step before Update.
			if (Time.deltaTime > 0f) Physics.Step(Time.deltaTime);

			var gone = s_destroys.FindAll(d => d.Value <= Time.time);
			s_destroys.RemoveAll(d => d.Value <= Time.time);
			foreach (var d in gone) DestroyNow(d.Key);
			Input.EndFrame();
		}

		// Destroys every object at once and starts the clock, input and Random afresh.
		public static void Reset()
		{
			for (int pass = 0; pass < 3 && s_objects.Count > 0; pass++)
				foreach (GameObject go in s_objects.ToArray())
					if (!go.m_destroyed && ReferenceEquals(go.m_transform.m_parent, null)) DestroyNow(go);
			foreach (GameObject go in s_objects) go.m_destroyed = true;
			s_objects.Clear();
			s_destroys.Clear();
			s_invokes.Clear();
			Physics.ResetContacts();
			Time.time = Time.deltaTime = Time.unscaledTime = Time.unscaledDeltaTime = 0f;
			Time.timeScale = 1f;
			exceptionCount = 0;
			Input.Clear();
			Random.s_random = new System.Random(0);
			PlayerPrefs.s_values = null;
		}

		// Marks go as an asset (a prefab): it and its children run no scripts and take no part in
		// physics or FindObjectOfType; Object.Instantiate(go) makes live copies. Mark before adding
		// components, so that no Awake runs on the asset.
		public static GameObject Prefab(GameObject go)
		{
			go.m_prefab = true;
			RefreshTree(go);
			return go;
		}

		static List<MonoBehaviour> Scripts()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in s_objects)
				foreach (Component c in go.m_components)
				{
					var mb = c as MonoBehaviour;
					if (!ReferenceEquals(mb, null) && mb.m_onEnabled) list.Add(mb);
				}
			return list;
		}
		static void Run(List<MonoBehaviour> scripts, string message)
		{
			foreach (MonoBehaviour mb in scripts)
				if (mb.m_onEnabled && mb.m_started) Call(mb, message);
		}

		internal static void RefreshTree(GameObject go)
		{
			foreach (Component c in go.m_components.ToArray())
			{
				var mb = c as MonoBehaviour;
				if (!ReferenceEquals(mb, null)) mb.Refresh();
			}
			foreach (Transform child in go.m_transform.m_children.ToArray()) RefreshTree(child.m_gameObject);
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj)) return;
			var go = obj as GameObject;
			var comp = obj as Component;
			if (!ReferenceEquals(go, null))
			{
				Transform parent = go.m_transform.m_parent;
				if (!ReferenceEquals(parent, null)) { parent.m_children.Remove(go.m_transform); go.m_transform.m_parent = null; }
				var tree = new List<GameObject>();
				Gather(go, tree);
				foreach (GameObject g in tree) foreach (MonoBehaviour mb in g.GetComponents<MonoBehaviour>()) Remove(mb, false);
				foreach (GameObject g in tree) foreach (MonoBehaviour mb in g.GetComponents<MonoBehaviour>()) Remove(mb, true);
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.m_components) c.m_destroyed = true;
					g.m_destroyed = true;
					s_objects.Remove(g);
				}
			}
			else if (!ReferenceEquals(comp, null))
			{
				// Destroying a Transform is silently ignored here, while Unity refuses it and logs
				// an error.
				if (comp is Transform) return;
				var mb = comp as MonoBehaviour;
				if (!ReferenceEquals(mb, null)) { Remove(mb, false); Remove(mb, true); }
				comp.m_gameObject.m_components.Remove(comp);
				comp.m_destroyed = true;
			}
			else obj.m_destroyed = true;
		}
		static void Gather(GameObject go, List<GameObject> tree)
		{
			tree.Add(go);
			foreach (Transform child in go.m_transform.m_children) Gather(child.m_gameObject, tree);
		}
		// OnDisable if it was enabled, then OnDestroy if it had woken.
		static void Remove(MonoBehaviour mb, bool destroy)
		{
			if (!destroy && mb.m_onEnabled) { mb.m_onEnabled = false; Call(mb, "OnDisable"); }
			if (destroy && mb.m_awoken) { mb.m_awoken = false; Call(mb, "OnDestroy"); }
		}

		// Sends a message by name as Unity does: private methods too, the most derived declaration.
		internal static void Call(MonoBehaviour mb, string message, object arg = null)
		{
			MethodInfo m = FindMethod(mb.GetType(), message, arg == null ? null : arg.GetType());
			if (m == null) return;
			try { m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e)
			{
				exceptionCount++;
				Debug.LogError(e.InnerException.GetType().Name + " in " + mb.GetType().Name + "." + message + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace);
			}
		}
		static MethodInfo FindMethod(Type type, string name, Type argType)
		{
			var key = new KeyValuePair<Type, string>(type, name);
			MethodInfo found;
			if (s_methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1 && argType != null && ps[0].ParameterType.IsAssignableFrom(argType)) { found = m; break; }
					if (ps.Length == 0 && found == null) found = m;
				}
			s_methods[key] = found;
			return found;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
	}

	public enum KeyCode
	{
		None = 0, Space = 32, F = 102, J = 106
	}

	// Keys and mouse buttons are set by the host; GetKeyDown / GetKeyUp hold for the next frame.
	public static class Input
	{
		static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>(), s_down = new HashSet<KeyCode>(), s_up = new HashSet<KeyCode>();
		/// <summary>
		/// The host can set mousePosition in this stub; in Unity it is read-only.
		/// </summary>
		public static Vector3 mousePosition { get; set; }

		public static void SetKey(KeyCode key, bool down)
		{
			if (down ? !s_held.Add(key) : !s_held.Remove(key)) return;
			(down ? s_down : s_up).Add(key);
		}
		public static bool GetKey(KeyCode key) { return s_held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_up.Contains(key); }


		internal static void EndFrame() { s_down.Clear(); s_up.Clear(); }
		internal static void Clear() { s_held.Clear(); EndFrame(); mousePosition = Vector3.zero; }
	}

	public static class Screen
	{
		/// <summary>
		/// The screen size is fixed at 1280 by 720 in this stub, while Unity reports the actual
		/// window size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}
}
