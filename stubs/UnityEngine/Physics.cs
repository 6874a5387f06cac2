// Stand-in for the Unity engine: physics without forces. Every fixed step the enabled colliders
// of active objects (box, capsule, sphere: centre and size, no rotation) are tested for overlap,
// touching included, and trigger and collision messages are sent by Unity's rules. Raycasts hit
// the nearest collider along the ray. Gravity and forces are not simulated.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[Flags] public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
		/// <summary>The half extents of the unscaled shape, around its centre.</summary>
		internal virtual Vector3 LocalHalfSize { get { return Vector3.zero; } }
		internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
		internal void WorldBounds(out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale;
			Vector3 c = transform.TransformPoint(LocalCenter);
			Vector3 h = Vector3.Scale(LocalHalfSize, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			min = c - h; max = c + h;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Vector3 LocalHalfSize { get { return size / 2f; } }
		internal override Vector3 LocalCenter { get { return center; } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		/// <summary>
		/// A sphere is tested as the axis-aligned cube that bounds it. With radius 0.5 and scale 1,
		/// that cube spans -0.5 to 0.5 on each axis, so a collider near a cube corner counts as
		/// overlapping here although Unity's sphere would not touch it.
		/// </summary>
		internal override Vector3 LocalHalfSize { get { return Vector3.one * radius; } }
		internal override Vector3 LocalCenter { get { return center; } }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		/// <summary>0 = x, 1 = y, 2 = z.</summary>
		public int direction = 1;
		internal override Vector3 LocalHalfSize
		{
			get { Vector3 h = Vector3.one * radius; h[direction] = Math.Max(radius, height / 2f); return h; }
		}
		internal override Vector3 LocalCenter { get { return center; } }
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
		public void AddForce(Vector3 force) { }
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		public const int DefaultRaycastLayers = -5;
		static readonly List<Collider> colliders = new List<Collider>();
		static readonly HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		internal static void Reset() { colliders.Clear(); touching.Clear(); gravity = new Vector3(0, -9.81f, 0); }
		internal static void Add(Collider c) { colliders.Add(c); }

		static bool Live(Collider c) { return !c.destroyed && c.enabled && c.gameObject.activeInHierarchy; }

		internal static void Step()
		{
			colliders.RemoveAll(c => c.destroyed);
			var live = new List<KeyValuePair<Collider, Vector3[]>>();
			foreach (Collider c in colliders)
				if (Live(c)) { Vector3 a, b; c.WorldBounds(out a, out b); live.Add(new KeyValuePair<Collider, Vector3[]>(c, new[] { a, b })); }
			live.Sort((p, q) => p.Value[0].z.CompareTo(q.Value[0].z));
			var now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < live.Count; i++)
			{
				Vector3[] bi = live[i].Value;
				for (int j = i + 1; j < live.Count && live[j].Value[0].z <= bi[1].z; j++)
				{
					Vector3[] bj = live[j].Value;
					if (bi[0].x > bj[1].x || bj[0].x > bi[1].x || bi[0].y > bj[1].y || bj[0].y > bi[1].y) continue;
					Collider a = live[i].Key, b = live[j].Key;
					if (a.gameObject == b.gameObject || Kind(a, b) == 0) continue;
					var key = a.instanceId < b.instanceId ? Tuple.Create(a, b) : Tuple.Create(b, a);
					now.Add(key);
				}
			}
			// Only Enter and Exit are ever sent. Unity also sends OnTriggerStay and
			// OnCollisionStay on each physics step while a pair stays in contact.
			foreach (var k in now.ToList()) if (!touching.Contains(k)) Send(k, "Enter");
			foreach (var k in touching.ToList())
				if (!now.Contains(k) && Live(k.Item1) && Live(k.Item2)) Send(k, "Exit");
			touching.Clear();
			foreach (var k in now) touching.Add(k);
		}

		/// <summary>1 = trigger, 2 = collision, 0 = nothing, by Unity's rules.</summary>
		static int Kind(Collider a, Collider b)
		{
			Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
			if (a.isTrigger || b.isTrigger) return ra != null || rb != null ? 1 : 0;
			return (ra != null && !ra.isKinematic) || (rb != null && !rb.isKinematic) ? 2 : 0;
		}

		static void Send(Tuple<Collider, Collider> k, string phase)
		{
			Collider a = k.Item1, b = k.Item2;
			int kind = Kind(a, b);
			if (kind == 1)
			{
				Engine.SendToObject(a.gameObject, "OnTrigger" + phase, b);
				Engine.SendToObject(b.gameObject, "OnTrigger" + phase, a);
			}
			else if (kind == 2)
			{
				Engine.SendToObject(a.gameObject, "OnCollision" + phase, new Collision { collider = b });
				Engine.SendToObject(b.gameObject, "OnCollision" + phase, new Collision { collider = a });
			}
		}

		/// <summary>
		/// Neither overload uses layerMask, so every live collider can be hit. Unity tests only
		/// colliders on layers included in the mask.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask = DefaultRaycastLayers) { return Raycast(new Ray(origin, direction), out hit, maxDistance); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask = DefaultRaycastLayers)
		{
			hit = new RaycastHit();
			float best = maxDistance;
			bool found = false;
			foreach (Collider c in colliders)
			{
				if (!Live(c)) continue;
				Vector3 min, max;
				c.WorldBounds(out min, out max);
				float t;
				if (!RayBox(ray, min, max, out t) || t > best) continue;
				best = t; found = true;
				hit.collider = c; hit.distance = t; hit.point = ray.GetPoint(t);
			}
			return found;
		}

		/// <summary>Slab test. A box that holds the origin is skipped.</summary>
		static bool RayBox(Ray r, Vector3 min, Vector3 max, out float t)
		{
			t = 0f;
			float lo = float.NegativeInfinity, hi = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float o = r.origin[i], d = r.direction[i];
				if (Math.Abs(d) < 1e-8f) { if (o < min[i] || o > max[i]) return false; continue; }
				float t1 = (min[i] - o) / d, t2 = (max[i] - o) / d;
				lo = Math.Max(lo, Math.Min(t1, t2));
				hi = Math.Min(hi, Math.Max(t1, t2));
			}
			if (hi < lo || hi < 0f || lo < 0f) return false;
			t = lo;
			return true;
		}
	}
}
