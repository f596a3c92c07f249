// Stand-in for the Unity engine's GameObject, Component, Behaviour and MonoBehaviour (components, activation, script lifecycle, Invoke): plain, lets the game's code run; no renderer, no editor.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> m_components = new List<Component>();
		[NonSerialized] internal Transform m_transform;
		internal string m_tag = "Untagged";
		internal int m_layer;
		internal bool m_activeSelf = true;
		internal bool m_prefab;   // an asset (see EngineHost.Prefab) or a copy being built: not live

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false, false) { }
		public GameObject(string name, params Type[] components) : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0, false)
		{
			foreach (Type t in components) AddComponent(t);
		}
		internal GameObject(string name, bool rect, bool prefab)
		{
			this.name = name;
			m_prefab = prefab;
			m_transform = rect ? new RectTransform() : new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			EngineHost.s_objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_transform; } }
		/// <summary>
		/// This stub accepts any string as a tag, unlike Unity, which throws when the tag is not
		/// defined in the project.
		/// </summary>
		public string tag { get { return m_tag; } set { m_tag = value; } }
		/// <summary>
		/// This stub stores any int as the layer, while Unity accepts only 0 to 31 and logs an
		/// error otherwise.
		/// </summary>
		public int layer { get { return m_layer; } set { m_layer = value; } }
		public bool CompareTag(string tag) { return m_tag == tag; }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public bool activeSelf { get { return m_activeSelf; } }
		public bool activeInHierarchy
		{
			get { return m_activeSelf && !m_destroyed && (ReferenceEquals(m_transform.m_parent, null) || m_transform.m_parent.m_gameObject.activeInHierarchy); }
		}
		// Active in the scene: scripts run, colliders count.
		internal bool IsLive
		{
			get { return m_activeSelf && !m_prefab && !m_destroyed && (ReferenceEquals(m_transform.m_parent, null) || m_transform.m_parent.m_gameObject.IsLive); }
		}
		public void SetActive(bool value)
		{
			if (m_activeSelf == value) return;
			m_activeSelf = value;
			EngineHost.RefreshTree(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform)) return m_transform;
			if (type == typeof(RectTransform)) { MakeRect(); return m_transform; }
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (IsNull(GetComponent(r.m_Type0))) AddComponent(r.m_Type0);
			var c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = this;
			m_components.Add(c);
			var mb = c as MonoBehaviour;
			if (!ReferenceEquals(mb, null)) mb.Refresh();
			return c;
		}

		// UI objects carry a RectTransform: the plain Transform is swapped in place.
		void MakeRect()
		{
			Transform old = m_transform;
			if (old is RectTransform) return;
			var r = new RectTransform();
			r.m_gameObject = this;
			r.m_localPosition = old.m_localPosition; r.m_localRotation = old.m_localRotation; r.m_localScale = old.m_localScale;
			r.m_parent = old.m_parent;
			if (!ReferenceEquals(old.m_parent, null)) old.m_parent.m_children[old.m_parent.m_children.IndexOf(old)] = r;
			r.m_children = old.m_children;
			foreach (Transform child in r.m_children) child.m_parent = r;
			m_components[0] = r;
			m_transform = r;
			old.m_destroyed = true;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public T[] GetComponents<T>() where T : Component
		{
			var list = new List<T>();
			foreach (Component c in m_components) if (c is T) list.Add((T)c);
			return list.ToArray();
		}
		// Depth first, this object first; inactive objects are skipped unless asked for.
		public T GetComponentInChildren<T>() where T : Component
		{
			var list = new List<T>();
			Collect(this, false, list, true);
			return list.Count > 0 ? list[0] : null;
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
		{
			var list = new List<T>();
			Collect(this, includeInactive, list, false);
			return list.ToArray();
		}
		static void Collect<T>(GameObject go, bool includeInactive, List<T> list, bool first) where T : Component
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.m_components)
				if (c is T) { list.Add((T)c); if (first) return; }
			foreach (Transform child in go.m_transform.m_children.ToArray())
			{
				Collect(child.m_gameObject, includeInactive, list, first);
				if (first && list.Count > 0) return;
			}
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject m_gameObject;

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.m_transform; } }
		public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
		public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }
		public bool CompareTag(string tag) { return m_gameObject.CompareTag(tag); }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return m_gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : Component { return m_gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return m_gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component
	{
		bool m_enabled = true;
		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				var mb = this as MonoBehaviour;
				if (!ReferenceEquals(mb, null)) mb.Refresh();
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool m_awoken, m_onEnabled, m_started;

		// Brings the script in line with its object's state: Awake once the object is first live,
		// OnEnable / OnDisable as "enabled and live" changes.
		internal void Refresh()
		{
			if (m_destroyed || ReferenceEquals(m_gameObject, null)) return;
			bool live = m_gameObject.IsLive;
			if (live && !m_awoken)
			{
				m_awoken = true;
				EngineHost.Call(this, "Awake");
				live = m_gameObject.IsLive && !m_destroyed;
			}
			bool on = live && enabled;
			if (on == m_onEnabled) return;
			m_onEnabled = on;
			EngineHost.Call(this, on ? "OnEnable" : "OnDisable");
		}

		// Runs the named method of this script after time seconds of game time.
		public void Invoke(string methodName, float time)
		{
			EngineHost.s_invokes.Add(new EngineHost.Invocation { target = this, method = methodName, due = Time.time + time });
		}
		public void CancelInvoke(string methodName) { EngineHost.s_invokes.RemoveAll(i => ReferenceEquals(i.target, this) && i.method == methodName); }
	}
}
