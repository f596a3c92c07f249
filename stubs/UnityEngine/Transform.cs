// Stand-in for the Unity engine's Transform and RectTransform (hierarchy, local and world position, rotation, scale): plain, lets the game's code run; no renderer, no editor.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		[NonSerialized] internal Transform m_parent;
		[NonSerialized] internal List<Transform> m_children = new List<Transform>();
		internal Vector3 m_localPosition;
		internal Quaternion m_localRotation = Quaternion.identity;
		internal Vector3 m_localScale = Vector3.one;

		public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
		public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
		public Vector3 localEulerAngles { get { return m_localRotation.eulerAngles; } set { m_localRotation = Quaternion.Euler(value); } }

		// World values are composed from the parents' position, rotation and scale.
		public Vector3 position
		{
			get { return ReferenceEquals(m_parent, null) ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
			set { m_localPosition = ReferenceEquals(m_parent, null) ? value : m_parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return ReferenceEquals(m_parent, null) ? m_localRotation : m_parent.rotation * m_localRotation; }
			set { m_localRotation = ReferenceEquals(m_parent, null) ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return ReferenceEquals(m_parent, null) ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); } }

		public Vector3 TransformPoint(Vector3 point) { return position + rotation * Vector3.Scale(lossyScale, point); }
		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 p = Quaternion.Inverse(rotation) * (point - position), s = lossyScale;
			return new Vector3(s.x == 0 ? 0 : p.x / s.x, s.y == 0 ? 0 : p.y / s.y, s.z == 0 ? 0 : p.z / s.z);
		}
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		// In the object's own axes, as Unity's default Space.Self.
		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Rotate(float xAngle, float yAngle, float zAngle) { m_localRotation = m_localRotation * Quaternion.Euler(xAngle, yAngle, zAngle); }

		public Transform parent { get { return m_parent; } set { SetParent(value, true); } }
		public void SetParent(Transform parent) { SetParent(parent, true); }
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (ReferenceEquals(parent, m_parent)) return;
			for (Transform p = parent; !ReferenceEquals(p, null); p = p.m_parent) if (ReferenceEquals(p, this)) return;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if (!ReferenceEquals(m_parent, null)) m_parent.m_children.Remove(this);
			m_parent = parent;
			if (!ReferenceEquals(parent, null)) parent.m_children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = ReferenceEquals(parent, null) ? Vector3.one : parent.lossyScale;
				m_localScale = new Vector3(ps.x == 0 ? scale.x : scale.x / ps.x, ps.y == 0 ? scale.y : scale.y / ps.y, ps.z == 0 ? scale.z : scale.z / ps.z);
			}
			EngineHost.RefreshTree(m_gameObject);
		}

		public int childCount { get { return m_children.Count; } }
		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException in this stub, where
		/// Unity throws its own UnityException for a transform child out of bounds.
		/// </summary>
		public Transform GetChild(int index) { return m_children[index]; }
	}

	// anchoredPosition3D is kept as the local position (no canvas layout here).
	public sealed class RectTransform : Transform
	{
		public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
	}
}
