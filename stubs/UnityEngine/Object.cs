// Stand-in for the Unity engine's Object (identity, destroyed-equals-null, Instantiate, Destroy): plain, lets the game's code run; no renderer, no editor.
#pragma warning disable SYSLIB0050 // field and type Serializable flags are read as Unity's serializer does
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		static int s_nextId;
		[NonSerialized] internal int m_instanceId = ++s_nextId;
		[NonSerialized] internal bool m_destroyed;
		[NonSerialized] string m_name = "";

		public virtual string name { get { return m_name; } set { m_name = value; } }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override int GetHashCode() { return m_instanceId; }
		public override bool Equals(object other)
		{
			Object o = other as Object;
			if (ReferenceEquals(o, null) && other != null) return false;
			return this == o;
		}

		internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }
		// Unity's null check: a destroyed object equals null and is false.
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object exists) { return !IsNull(exists); }

		public static Object Instantiate(Object original) { return Clone(original, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, true, position, rotation); }

		// Removed at the end of the frame once t seconds of game time have passed.
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			EngineHost.s_destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in EngineHost.s_objects.ToArray())
			{
				if (!go.IsLive) continue;
				Component c = go.GetComponent(type);
				if (!IsNull(c)) return c;
			}
			return null;
		}
		public static T FindObjectOfType<T>() where T : Object { return FindObjectOfType(typeof(T)) as T; }

		// Copies a GameObject with its children and components, or a component's GameObject
		// (returning the matching component). Fields are copied as Unity serializes them (public
		// ones; arrays, lists and [Serializable] classes by value); references into the
		// copied hierarchy point to the copies.
		static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			Component comp = original as Component;
			GameObject go = comp != null ? comp.gameObject : original as GameObject;
			if (go == null)
			{
				Object copy = (Object)original.MemberwiseClone();
				copy.m_instanceId = ++s_nextId;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = CloneTree(go, null, map);
			root.name = go.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component) CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
			if (place) { root.transform.position = position; root.transform.rotation = rotation; }
			root.m_prefab = false;
			EngineHost.RefreshTree(root);
			return comp != null ? map[comp] : root;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name, src.transform is RectTransform, parent == null);
			go.m_tag = src.m_tag; go.m_layer = src.m_layer; go.m_activeSelf = src.m_activeSelf;
			map[src] = go; map[src.transform] = go.transform;
			if (parent != null) { go.transform.m_parent = parent; parent.m_children.Add(go.transform); }
			foreach (Component c in src.m_components)
			{
				if (c is Transform) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.m_gameObject = go;
				go.m_components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in src.transform.m_children) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map, int depth = 0)
		{
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				bool engine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly) continue;
					// Private fields of game types are never copied, even when Unity would
					// serialize them through [SerializeField]; only public ones carry into the
					// clone.
					if (!engine && !f.IsPublic) continue;
					object v;
					if (TryCopy(f.GetValue(src), map, depth, out v)) f.SetValue(dst, v);
				}
			}
		}

		static bool TryCopy(object v, Dictionary<Object, Object> map, int depth, out object result)
		{
			result = v;
			// A null field stays null in the copy, whereas Unity's serializer fills a null field
			// of a [Serializable] class with a new instance.
			if (v == null || v is string) return true;
			Object o = v as Object;
			if (!ReferenceEquals(o, null)) { Object m; if (map.TryGetValue(o, out m)) result = m; return true; }
			Type t = v.GetType();
			if (t.IsValueType) return true;
			// Reference values nested deeper than 7 levels are not copied, leaving the clone's
			// field at its default, while Unity's serializer allows 10 levels.
			if (v is Delegate || depth > 7) return false;
			if (t.IsArray && t.GetArrayRank() == 1)
			{
				var a = (Array)v;
				var n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { object e; if (TryCopy(a.GetValue(i), map, depth + 1, out e)) n.SetValue(e, i); }
				result = n;
				return true;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var n = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)v) { object e; TryCopy(item, map, depth + 1, out e); n.Add(e); }
				result = n;
				return true;
			}
			if ((t.Attributes & TypeAttributes.Serializable) != 0 && !(t.Namespace ?? "").StartsWith("System"))
			{
				object n = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
				for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
					foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if ((f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
						object e;
						if (TryCopy(f.GetValue(v), map, depth + 1, out e)) f.SetValue(n, e);
					}
				result = n;
				return true;
			}
			return false;
		}
	}
}
