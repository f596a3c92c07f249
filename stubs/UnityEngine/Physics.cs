// Stand-in for the Unity engine's physics (colliders as boxes, triggers and collisions, Raycast, CharacterController, Rigidbody, layers): plain, lets the game's code run; no renderer, no editor.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		internal virtual void LocalBox(out Vector3 center, out Vector3 half) { center = Vector3.zero; half = Vector3.one * 0.5f; }
		// World axis-aligned box around the collider's shape.
		internal void WorldBox(out Vector3 min, out Vector3 max)
		{
			Vector3 c, h;
			LocalBox(out c, out h);
			Transform t = transform;
			Vector3 pos = t.position, scale = t.lossyScale;
			Quaternion rot = t.rotation;
			min = Vector3.one * float.MaxValue; max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 p = pos + rot * Vector3.Scale(scale, c + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z));
				min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
				max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
			}
		}
		internal bool IsLive { get { return enabled && !m_destroyed && m_gameObject.IsLive; } }
		// The Rigidbody this collider moves with (its own or a parent's).
		internal Rigidbody Body
		{
			get
			{
				for (Transform t = transform; !ReferenceEquals(t, null); t = t.m_parent)
				{
					Rigidbody rb = t.m_gameObject.GetComponent<Rigidbody>();
					if (!ReferenceEquals(rb, null)) return rb;
				}
				return null;
			}
		}
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		internal override void LocalBox(out Vector3 c, out Vector3 half) { c = center; half = size * 0.5f; }
	}

	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public sealed class CharacterController : Collider
	{
		public Vector3 center { get; set; }
		public float height { get; set; } = 2f;
		public float radius { get; set; } = 0.5f;
		public float stepOffset { get; set; } = 0.3f;
		public bool detectCollisions { get; set; } = true;
		[NonSerialized] bool m_isGrounded;
		[NonSerialized] CollisionFlags m_flags;

		public bool isGrounded { get { return m_isGrounded; } }
		/// <summary>
		/// The capsule is treated as a box whose half-width is radius and whose half-height is half
		/// of height (at least radius), so corners block where Unity's rounded capsule would slide
		/// past; height 2 and radius 0.5 give a 1 by 2 by 1 box.
		/// </summary>
		internal override void LocalBox(out Vector3 c, out Vector3 half) { c = center; half = new Vector3(radius, Math.Max(height * 0.5f, radius), radius); }

		// Moves, stopping on top of solid colliders below (then grounded), under ceilings and at walls
		// higher than stepOffset.
		public CollisionFlags Move(Vector3 motion)
		{
			if (!IsLive) return CollisionFlags.None;
			Vector3 d = Physics.Sweep(this, motion, stepOffset, out m_flags);
			transform.position += d;
			m_isGrounded = (m_flags & CollisionFlags.Below) != 0;
			return m_flags;
		}
	}

	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32,
		FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public sealed class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public float mass { get; set; } = 1f;
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public RigidbodyConstraints constraints { get; set; }

		// As Unity's default ForceMode.Force: the force acts for one physics step.
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic) return;
			// Velocity changes at once, so reading velocity right after AddForce already shows the
			// force, whereas Unity applies added forces during its next physics step.
			float f = mode == ForceMode.Force ? Time.fixedDeltaTime / mass : mode == ForceMode.Impulse ? 1f / mass : mode == ForceMode.Acceleration ? Time.fixedDeltaTime : 1f;
			velocity = Freeze(velocity + force * f);
		}
		Vector3 Freeze(Vector3 v)
		{
			int c = (int)constraints;
			return new Vector3((c & 2) != 0 ? 0f : v.x, (c & 4) != 0 ? 0f : v.y, (c & 8) != 0 ? 0f : v.z);
		}

		// One physics step: gravity, then the move, landing on solid colliders below.
		internal void Simulate(float dt)
		{
			if (isKinematic) return;
			Vector3 v = velocity;
			if (useGravity) v += Physics.gravity * dt;
			v = Freeze(v);
			Vector3 d = v * dt;
			Collider own = null;
			// Only the first enabled solid collider on the body's own object takes part in the
			// sweep, while Unity moves a body with all its colliders, including children's.
			foreach (Collider c in GetComponents<Collider>()) if (c.enabled && !c.isTrigger) { own = c; break; }
			if (!ReferenceEquals(own, null))
			{
				CollisionFlags flags;
				Vector3 moved = Physics.Sweep(own, d, 0.01f, out flags);
				if (moved.x != d.x) v.x = 0f;
				if (moved.z != d.z) v.z = 0f;
				if ((flags & CollisionFlags.Below) != 0)
				{
					if (v.y < 0f) v.y = 0f;
					// Ground friction is a fixed decay, not taken from a physics material as in
					// Unity: with dt 0.02 each step keeps 98% of sideways speed.
					float friction = Math.Max(0f, 1f - dt);
					v.x *= friction; v.z *= friction;
				}
				else if ((flags & CollisionFlags.Above) != 0 && v.y > 0f) v.y = 0f;
				d = moved;
			}
			velocity = v;
			transform.position += d;
		}
	}

	public sealed class HingeJoint : Component
	{
		/// <summary>
		/// Only a flag here: the joint links and drives nothing, unlike Unity's hinge joint.
		/// </summary>
		public bool useMotor { get; set; }
	}

	public class Collision
	{
		internal Collision(Collider other) { collider = other; }
		public Collider collider { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct Ray
	{
		Vector3 m_direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; m_direction = direction.normalized; }
		public Vector3 origin { get; set; }
		public Vector3 direction { get { return m_direction; } set { m_direction = value.normalized; } }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
	}

	// Layer numbers are fixed; TagLayerManager matches them.
	public struct LayerMask
	{
		static readonly string[] s_names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Player", "Pet", "Map", "Enemy", "Snow", "Organ" };
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int intVal) { return new LayerMask { value = intVal }; }
		public static int NameToLayer(string layerName) { return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(s_names, layerName); }
		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (string n in layerNames) { int l = NameToLayer(n); if (l >= 0) mask |= 1 << l; }
			return mask;
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		const int DefaultRaycastLayers = ~4;   // all but Ignore Raycast
		const float Eps = 1E-4f;

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, distance, DefaultRaycastLayers);
		}
		// Nearest enabled, non-trigger collider on the mask's layers; colliders holding the origin are skipped.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float best = distance;
			bool hit = false;
			Vector3 o = ray.origin, d = ray.direction;
			foreach (Collider c in LiveColliders())
			{
				if (c.isTrigger || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Vector3 min, max;
				// Rotated colliders are hit on their enclosing axis-aligned box, whereas Unity
				// tests the rotated shape itself.
				c.WorldBox(out min, out max);
				if (o.x > min.x && o.x < max.x && o.y > min.y && o.y < max.y && o.z > min.z && o.z < max.z) continue;
				float t0 = 0f, t1 = best;
				if (!Slab(o.x, d.x, min.x, max.x, ref t0, ref t1) || !Slab(o.y, d.y, min.y, max.y, ref t0, ref t1) || !Slab(o.z, d.z, min.z, max.z, ref t0, ref t1)) continue;
				best = t0;
				hit = true;
				hitInfo = new RaycastHit { collider = c, point = o + d * t0, distance = t0 };
			}
			return hit;
		}
		static bool Slab(float o, float d, float min, float max, ref float t0, ref float t1)
		{
			if (Math.Abs(d) < 1E-8f) return o >= min && o <= max;
			float a = (min - o) / d, b = (max - o) / d;
			if (a > b) { float s = a; a = b; b = s; }
			t0 = Math.Max(t0, a); t1 = Math.Min(t1, b);
			return t0 <= t1;
		}

		internal static List<Collider> LiveColliders()
		{
			var list = new List<Collider>();
			foreach (GameObject go in EngineHost.s_objects)
			{
				if (!go.IsLive) continue;
				foreach (Component c in go.m_components) { var col = c as Collider; if (!ReferenceEquals(col, null) && col.enabled) list.Add(col); }
			}
			return list;
		}

		// How far a collider moving by motion gets before solid colliders stop it: sideways at
		// walls higher than step, down on the highest top it meets (Below), up under ceilings (Above).
		internal static Vector3 Sweep(Collider self, Vector3 motion, float step, out CollisionFlags flags)
		{
			flags = CollisionFlags.None;
			Vector3 min, max;
			self.WorldBox(out min, out max);
			var solids = new List<KeyValuePair<Vector3, Vector3>>();
			foreach (Collider c in LiveColliders())
			{
				if (c.isTrigger || ReferenceEquals(c.gameObject, self.gameObject)) continue;
				var cc = c as CharacterController;
				if (!ReferenceEquals(cc, null) && !cc.detectCollisions) continue;
				bool inside = false;
				for (Transform t = c.transform; !ReferenceEquals(t, null) && !inside; t = t.m_parent) inside = ReferenceEquals(t, self.transform);
				if (inside) continue;
				Vector3 a, b;
				c.WorldBox(out a, out b);
				solids.Add(new KeyValuePair<Vector3, Vector3>(a, b));
			}
			for (int axis = 0; axis < 3; axis += 2)
			{
				float d = axis == 0 ? motion.x : motion.z;
				if (d == 0f) continue;
				foreach (var s in solids)
				{
					Vector3 a = s.Key, b = s.Value;
					if (!(b.y > min.y + step && a.y < max.y)) continue;
					if (axis == 0 ? !(a.z < max.z && b.z > min.z) : !(a.x < max.x && b.x > min.x)) continue;
					float lo = axis == 0 ? min.x : min.z, hi = axis == 0 ? max.x : max.z, sa = axis == 0 ? a.x : a.z, sb = axis == 0 ? b.x : b.z;
					if (d > 0f && hi <= sa + Eps && hi + d > sa) { d = Math.Max(0f, sa - hi); flags |= CollisionFlags.Sides; }
					if (d < 0f && lo >= sb - Eps && lo + d < sb) { d = Math.Min(0f, sb - lo); flags |= CollisionFlags.Sides; }
				}
				if (axis == 0) { motion.x = d; min.x += d; max.x += d; }
				else { motion.z = d; min.z += d; max.z += d; }
			}
			float dy = motion.y;
			foreach (var s in solids)
			{
				Vector3 a = s.Key, b = s.Value;
				if (!(a.x < max.x && b.x > min.x && a.z < max.z && b.z > min.z)) continue;
				if (motion.y <= 0f)
				{
					if (b.y <= min.y + step && b.y >= min.y + dy - Eps) { dy = b.y - min.y; flags |= CollisionFlags.Below; }
				}
				else if (a.y >= max.y - Eps && a.y < max.y + dy) { dy = Math.Max(0f, a.y - max.y); flags |= CollisionFlags.Above; }
			}
			motion.y = dy;
			return motion;
		}

		sealed class Contact { public Collider a, b; public bool trigger; public int frame; }
		static readonly Dictionary<long, Contact> s_contacts = new Dictionary<long, Contact>();
		static int s_frame;
		internal static void ResetContacts() { s_contacts.Clear(); }

		// Each frame: rigidbodies move, then overlapping boxes send OnTriggerEnter / Stay / Exit
		// (either collider a trigger) or OnCollisionEnter / Stay / Exit (a moving Rigidbody involved).
		internal static void Step(float dt)
		{
			foreach (GameObject go in EngineHost.s_objects.ToArray())
				if (go.IsLive) foreach (Rigidbody rb in go.GetComponents<Rigidbody>()) rb.Simulate(dt);
			List<Collider> cols = LiveColliders();
			var mins = new Vector3[cols.Count];
			var maxs = new Vector3[cols.Count];
			var bodies = new Rigidbody[cols.Count];
			for (int i = 0; i < cols.Count; i++) { cols[i].WorldBox(out mins[i], out maxs[i]); bodies[i] = cols[i].Body; }
			s_frame++;
			var enter = new List<Contact>();
			var stay = new List<Contact>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider a = cols[i], b = cols[j];
					if (ReferenceEquals(a.gameObject, b.gameObject) || (!ReferenceEquals(bodies[i], null) && ReferenceEquals(bodies[i], bodies[j]))) continue;
					Vector3 amin = mins[i], amax = maxs[i], bmin = mins[j], bmax = maxs[j];
					if (amin.x > bmax.x + Eps || bmin.x > amax.x + Eps || amin.y > bmax.y + Eps || bmin.y > amax.y + Eps || amin.z > bmax.z + Eps || bmin.z > amax.z + Eps) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					// Trigger messages go to any overlapping pair here, even with no Rigidbody on
					// either side, while Unity needs at least one Rigidbody for trigger events.
					if (!trigger && !(Moving(bodies[i]) || Moving(bodies[j]))) continue;
					long key = Math.Min(a.m_instanceId, b.m_instanceId) * 0x100000000L + Math.Max(a.m_instanceId, b.m_instanceId);
					Contact c;
					if (s_contacts.TryGetValue(key, out c) && c.trigger == trigger) stay.Add(c);
					else { c = new Contact { a = a, b = b, trigger = trigger }; s_contacts[key] = c; enter.Add(c); }
					c.frame = s_frame;
				}
			var exit = new List<Contact>();
			foreach (var pair in new List<KeyValuePair<long, Contact>>(s_contacts))
				if (pair.Value.frame != s_frame) { exit.Add(pair.Value); s_contacts.Remove(pair.Key); }
			foreach (Contact c in enter) Send(c, "Enter");
			foreach (Contact c in stay) Send(c, "Stay");
			// As in Unity, a contact ends without an Exit message when one of its colliders is destroyed.
			foreach (Contact c in exit) if (!c.a.m_destroyed && !c.b.m_destroyed) Send(c, "Exit");
		}
		static bool Moving(Rigidbody rb) { return !ReferenceEquals(rb, null) && !rb.isKinematic; }
		static void Send(Contact c, string phase)
		{
			Send(c.a, c.b, c.trigger, phase);
			Send(c.b, c.a, c.trigger, phase);
		}
		// As Unity, disabled scripts get these too (not those of inactive objects).
		static void Send(Collider self, Collider other, bool trigger, string phase)
		{
			GameObject go = self.gameObject;
			if (!go.IsLive) return;
			object arg = trigger ? (object)other : new Collision(other);
			string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
			foreach (Component comp in go.m_components.ToArray())
			{
				var mb = comp as MonoBehaviour;
				if (!ReferenceEquals(mb, null) && !mb.m_destroyed && go.IsLive) EngineHost.Call(mb, message, arg);
			}
		}
	}
}
