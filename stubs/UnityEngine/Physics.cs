// Stand-in for Unity's physics: box and sphere colliders with world-space bounds, a Rigidbody that
// moves by its velocity, ray casts and overlap tests, and per-fixed-step trigger and collision
// messages for overlapping pairs (one of the two needs a Rigidbody, a non-kinematic one for a
// collision, as in Unity).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public struct Bounds
	{
		public Vector3 min, max;
		public Vector3 center { get { return (min + max) / 2; } }
		public Vector3 size { get { return max - min; } }
		public bool Intersects(Bounds b) { return min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
		/// <summary>
		/// A collider that is neither a box nor a sphere has all-zero bounds in this stub, unlike
		/// Unity, which gives every collider shape its real world-space box.
		/// </summary>
		public virtual Bounds bounds { get { return new Bounds(); } }
		internal bool Live { get { return enabled && !destroyed && go.activeInHierarchy; } }
		internal virtual bool Raycast(Ray ray, out float distance)
		{
			Bounds b = bounds;
			float tmin = 0, tmax = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float o = i == 0 ? ray.origin.x : i == 1 ? ray.origin.y : ray.origin.z;
				float d = i == 0 ? ray.direction.x : i == 1 ? ray.direction.y : ray.direction.z;
				float lo = i == 0 ? b.min.x : i == 1 ? b.min.y : b.min.z, hi = i == 0 ? b.max.x : i == 1 ? b.max.y : b.max.z;
				if (Math.Abs(d) < 1e-8f) { if (o < lo || o > hi) { distance = 0; return false; } continue; }
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				tmin = Math.Max(tmin, Math.Min(t1, t2));
				tmax = Math.Min(tmax, Math.Max(t1, t2));
			}
			distance = tmin;
			return tmin <= tmax && tmin > 0;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public override Bounds bounds
		{
			get
			{
				Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
				for (int i = 0; i < 8; i++)
				{
					Vector3 p = transform.TransformPoint(center + Vector3.Scale(size / 2, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1)));
					min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
					max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
				}
				return new Bounds { min = min, max = max };
			}
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
		internal float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
		public override Bounds bounds
		{
			get { Vector3 r = Vector3.one * WorldRadius; return new Bounds { min = WorldCenter - r, max = WorldCenter + r }; }
		}
		internal override bool Raycast(Ray ray, out float distance)
		{
			Vector3 oc = ray.origin - WorldCenter;
			float b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - WorldRadius * WorldRadius, disc = b * b - c;
			distance = 0;
			if (disc < 0 || c <= 0) return false;
			distance = -b - (float)Math.Sqrt(disc);
			return distance > 0;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public float mass = 1;
		public Vector3 velocity;
		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			// The velocity changes at once in this stub, while Unity applies the force during the
			// next physics step, so reading velocity straight after AddForce gives different
			// values.
			velocity += mode == ForceMode.Force ? force / mass * Time.fixedDeltaTime : mode == ForceMode.Acceleration ? force * Time.fixedDeltaTime
				: mode == ForceMode.Impulse ? force / mass : force;
		}
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
		public Collider thisCollider, otherCollider;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
		public GameObject gameObject { get { Rigidbody r = rigidbody; return r != null ? r.gameObject : collider.gameObject; } }
		public Transform transform { get { return gameObject.transform; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		internal static void Reset() { touching.Clear(); }

		static List<Collider> Live() { return Engine.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled).ToList(); }

		static bool Overlap(Collider a, Collider b)
		{
			SphereCollider sa = a as SphereCollider, sb = b as SphereCollider;
			if (sa != null && sb != null) return Vector3.Distance(sa.WorldCenter, sb.WorldCenter) <= sa.WorldRadius + sb.WorldRadius;
			if (sa != null || sb != null)
			{
				SphereCollider s = sa ?? sb;
				Bounds box = (sa != null ? b : a).bounds;
				Vector3 c = s.WorldCenter;
				Vector3 q = new Vector3(Mathf.Clamp(c.x, box.min.x, box.max.x), Mathf.Clamp(c.y, box.min.y, box.max.y), Mathf.Clamp(c.z, box.min.z, box.max.z));
				return Vector3.Distance(q, c) <= s.WorldRadius;
			}
			return a.bounds.Intersects(b.bounds);
		}

		internal static void Step()
		{
			// Bodies move only by their velocity in this stub, with no gravity, drag or collision
			// response, unlike Unity, which applies gravity by default and pushes overlapping
			// bodies apart.
			foreach (Rigidbody r in Engine.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody>()).ToList())
				if (!r.isKinematic) r.transform.position += r.velocity * Time.fixedDeltaTime;
			List<Collider> all = Live();
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((ra == null && rb == null) || (ra != null && ra == rb) || !Overlap(a, b)) continue;
					// Like Unity, only a non-kinematic body makes a collision (kinematic ones still trigger).
					if (!a.isTrigger && !b.isTrigger && (ra == null || ra.isKinematic) && (rb == null || rb.isKinematic)) continue;
					now.Add(Tuple.Create(a, b));
				}
			foreach (Tuple<Collider, Collider> p in now)
				Send(p.Item1, p.Item2, touching.Contains(p) ? "Stay" : "Enter");
			foreach (Tuple<Collider, Collider> p in touching.ToList())
				if (!now.Contains(p) && p.Item1 && p.Item2) Send(p.Item1, p.Item2, "Exit");
			touching = now;
		}

		static void Send(Collider a, Collider b, string phase)
		{
			bool trigger = a.isTrigger || b.isTrigger;
			Deliver(a, b, phase, trigger);
			Deliver(b, a, phase, trigger);
		}

		static void Deliver(Collider self, Collider other, string phase, bool trigger)
		{
			if (!self || !other) return;
			object arg = other;
			if (!trigger)
			{
				// The contact point is the midpoint of the two bounds centers and its normal is
				// left zero in this stub, unlike Unity, which reports points and normals on the
				// touching surfaces.
				Vector3 point = (self.bounds.center + other.bounds.center) / 2;
				arg = new Collision { collider = other, contacts = new[] { new ContactPoint { point = point, thisCollider = self, otherCollider = other } } };
			}
			string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
			List<GameObject> targets = new List<GameObject> { self.gameObject };
			Rigidbody r = self.attachedRigidbody;
			if (r != null && r.gameObject != self.gameObject) targets.Add(r.gameObject);
			foreach (GameObject g in targets)
				foreach (MonoBehaviour m in g.GetComponents<MonoBehaviour>())
					if (!m.destroyed && g.activeInHierarchy) Engine.Call(m, message, arg);
		}

		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			hit = new RaycastHit();
			bool found = false;
			foreach (Collider c in Live())
			{
				float d;
				if ((layerMask & (1 << c.gameObject.layer)) == 0 || !c.Raycast(ray, out d) || d > maxDistance) continue;
				if (found && d >= hit.distance) continue;
				found = true;
				// The normal is the reversed ray direction in this stub, unlike Unity, which gives
				// the surface normal at the hit point.
				hit = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d), normal = -ray.direction };
			}
			return found;
		}
		public static bool Raycast(Ray ray, float maxDistance, int layerMask) { RaycastHit hit; return Raycast(ray, out hit, maxDistance, layerMask); }
		public static bool Raycast(Ray ray, float maxDistance) { RaycastHit hit; return Raycast(ray, out hit, maxDistance); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(new Ray(origin, direction), out hit, maxDistance, layerMask);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit hit;
			return Raycast(new Ray(origin, direction), out hit, maxDistance, layerMask);
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1)
		{
			// Every collider, spheres included, is tested here by its axis-aligned bounds, unlike
			// Unity, which tests each collider's real shape against the sphere.
			return Live().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0)
				.Where(c => { Bounds b = c.bounds; Vector3 q = new Vector3(Mathf.Clamp(position.x, b.min.x, b.max.x), Mathf.Clamp(position.y, b.min.y, b.max.y), Mathf.Clamp(position.z, b.min.z, b.max.z)); return Vector3.Distance(q, position) <= radius; })
				.ToArray();
		}
	}
}
