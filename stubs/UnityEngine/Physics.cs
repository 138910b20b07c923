// Stand-in for the engine's physics (Physics, Rigidbody, colliders, Collision, RaycastHit, Ray,
// Plane). A plain stand-in: gravity, bodies move by their velocity, colliders are world
// axis-aligned boxes, overlaps that start send OnTriggerEnter/OnCollisionEnter and bounce; a
// falling body lands on what is under it and rests there, without bouncing.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;

		// Explosion force (default force mode, unit mass): a velocity change away from the point,
		// falling off linearly to nothing at the radius; the point is lowered by upwardsModifier.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f)
		{
			Vector3 pos = transform.position;
			float dist = Vector3.Distance(pos, explosionPosition);
			if (dist > explosionRadius)
				return;
			Vector3 dir = pos - (explosionPosition - Vector3.up * upwardsModifier);
			dir = dir.sqrMagnitude > 0f ? dir.normalized : Vector3.up;
			float falloff = explosionRadius > 0f ? 1f - dist / explosionRadius : 1f;
			velocity += dir * (explosionForce * falloff * Time.fixedDeltaTime);
		}

		public void MoveRotation(Quaternion rot)
		{
			transform.rotation = rot;
		}

		internal bool Frozen(RigidbodyConstraints c)
		{
			return (constraints & c) != 0;
		}

		internal bool IsMoving
		{
			get { return !isKinematic && velocity.sqrMagnitude > 0f; }
		}
	}

	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		// The Rigidbody on this object or the nearest parent that has one.
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody rb = t.GetComponent<Rigidbody>();
					if (rb != null)
						return rb;
				}
				return null;
			}
		}

		// World box: centre and half size.
		internal abstract void GetBox(out Vector3 center, out Vector3 extents);

		// Axis-aligned box around a box of the given local centre and half size, turned and scaled
		// by this transform.
		internal void OrientedBox(Vector3 localCenter, Vector3 half, out Vector3 center, out Vector3 extents)
		{
			Transform t = transform;
			center = t.TransformPoint(localCenter);
			Vector3 s = t.lossyScale;
			Quaternion r = t.rotation;
			Vector3 ax = r * new Vector3(half.x * s.x, 0f, 0f);
			Vector3 ay = r * new Vector3(0f, half.y * s.y, 0f);
			Vector3 az = r * new Vector3(0f, 0f, half.z * s.z);
			extents = new Vector3(
				Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x),
				Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y),
				Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z));
		}

		internal static float MaxAbs(float a, float b)
		{
			return Mathf.Max(Mathf.Abs(a), Mathf.Abs(b));
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override void GetBox(out Vector3 c, out Vector3 e)
		{
			OrientedBox(center, size * 0.5f, out c, out e);
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override void GetBox(out Vector3 c, out Vector3 e)
		{
			Vector3 s = transform.lossyScale;
			float r = radius * Mathf.Max(Mathf.Abs(s.x), MaxAbs(s.y, s.z));
			c = transform.TransformPoint(center);
			e = new Vector3(r, r, r);
		}
	}

	// An upright capsule (it does not turn with its object).
	public class CharacterController : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;

		internal override void GetBox(out Vector3 c, out Vector3 e)
		{
			Vector3 s = transform.lossyScale;
			float r = radius * MaxAbs(s.x, s.z);
			c = transform.TransformPoint(center);
			e = new Vector3(r, Mathf.Max(height * 0.5f * Mathf.Abs(s.y), r), r);
		}
	}

	public class Collision
	{
		public Collider collider;
		public Rigidbody rigidbody;
		public Vector3 relativeVelocity;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	// Only declared as a field type by the project.
	public struct Plane
	{
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		// Unordered pair of colliders compared by reference.
		struct Pair : IEquatable<Pair>
		{
			public Collider a, b;
			public Pair(Collider a, Collider b) { this.a = a; this.b = b; }
			public bool Equals(Pair o)
			{
				return (ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b)) || (ReferenceEquals(a, o.b) && ReferenceEquals(b, o.a));
			}
			public override bool Equals(object o) { return o is Pair && Equals((Pair)o); }
			public override int GetHashCode() { return RuntimeHelpers.GetHashCode(a) ^ RuntimeHelpers.GetHashCode(b); }
		}

		static HashSet<Pair> ignored = new HashSet<Pair>();
		static HashSet<Pair> touching = new HashSet<Pair>();

		static Physics()
		{
			EngineHost.OnReset += delegate { ignored.Clear(); touching.Clear(); };
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
		{
			if (collider1 == null || collider2 == null)
				return;
			Pair p = new Pair(collider1, collider2);
			if (ignore)
				ignored.Add(p);
			else
				ignored.Remove(p);
		}

		internal static void Simulate(float step)
		{
			foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>())
			{
				if (rb.isKinematic)
					continue;
				Transform t = rb.transform;
				if (rb.useGravity && !rb.Frozen(RigidbodyConstraints.FreezePositionY))
					rb.velocity += gravity * step;
				Vector3 d = rb.velocity * step;
				if (rb.Frozen(RigidbodyConstraints.FreezePositionX)) d.x = 0f;
				if (rb.Frozen(RigidbodyConstraints.FreezePositionY)) d.y = 0f;
				if (rb.Frozen(RigidbodyConstraints.FreezePositionZ)) d.z = 0f;
				if (d.sqrMagnitude > 0f)
					t.position += d;
				Vector3 w = rb.angularVelocity * (step * Mathf.Rad2Deg);
				if (rb.Frozen(RigidbodyConstraints.FreezeRotationX)) w.x = 0f;
				if (rb.Frozen(RigidbodyConstraints.FreezeRotationY)) w.y = 0f;
				if (rb.Frozen(RigidbodyConstraints.FreezeRotationZ)) w.z = 0f;
				if (w.sqrMagnitude > 0f)
					t.rotation = Quaternion.Euler(w) * t.rotation;
			}

			ignored.RemoveWhere(delegate(Pair p) { return p.a == null || p.b == null; });

			// Boxes and bodies once per step; pairs found by a sweep along x.
			List<Collider> cols = Live();
			int n = cols.Count;
			Rigidbody[] bodies = new Rigidbody[n];
			bool[] hasBody = new bool[n];
			Vector3[] centers = new Vector3[n], exts = new Vector3[n];
			float[] minX = new float[n];
			int[] order = new int[n];
			for (int i = 0; i < n; i++)
			{
				bodies[i] = cols[i].attachedRigidbody;
				hasBody[i] = bodies[i] != null;
				cols[i].GetBox(out centers[i], out exts[i]);
				minX[i] = centers[i].x - exts[i].x;
				order[i] = i;
			}
			Array.Sort((float[])minX.Clone(), order);
			HashSet<Pair> now = new HashSet<Pair>();
			List<Pair> started = new List<Pair>();
			for (int oi = 0; oi < n; oi++)
			{
				int i = order[oi];
				float maxX = centers[i].x + exts[i].x;
				for (int oj = oi + 1; oj < n && minX[order[oj]] < maxX; oj++)
				{
					int j = order[oj];
					if ((!hasBody[i] && !hasBody[j]) || ReferenceEquals(bodies[i], bodies[j]))
						continue;
					if (Overlap(centers[i], exts[i], centers[j], exts[j]) == null)
						continue;
					Pair p = new Pair(cols[i], cols[j]);
					if (ignored.Contains(p))
						continue;
					now.Add(p);
					if (!touching.Contains(p))
						started.Add(p);
				}
			}
			touching = now;

			foreach (Pair p in started)
			{
				Collider a = p.a, b = p.b;
				if (!Alive(a) || !Alive(b) || ignored.Contains(p))
					continue;
				if (a.isTrigger || b.isTrigger)
				{
					Send(a, "OnTriggerEnter", b);
					Send(b, "OnTriggerEnter", a);
					continue;
				}
				Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
				// As in the engine, two kinematic (or static) parties do not collide.
				if ((ra == null || ra.isKinematic) && (rb == null || rb.isKinematic))
					continue;
				Vector3 va = ra != null ? ra.velocity : Vector3.zero;
				Vector3 vb = rb != null ? rb.velocity : Vector3.zero;
				Bounce(a, b, ra, rb, va - vb);
				Send(a, "OnCollisionEnter", new Collision { collider = b, rigidbody = rb, relativeVelocity = vb - va });
				Send(b, "OnCollisionEnter", new Collision { collider = a, rigidbody = ra, relativeVelocity = va - vb });
			}
			foreach (Pair p in now)
			{
				Land(p.a, p.b);
				Land(p.b, p.a);
			}
		}

		// A body with gravity that has sunk a little into the top of another collider stands on it:
		// no downward speed, and its box just meets the top.
		static void Land(Collider c, Collider under)
		{
			Rigidbody rb = c.attachedRigidbody;
			if (!Alive(c) || !Alive(under) || c.isTrigger || under.isTrigger || rb == null || rb.isKinematic || !rb.useGravity
				|| rb.Frozen(RigidbodyConstraints.FreezePositionY) || ReferenceEquals(rb, under.attachedRigidbody))
				return;
			Vector3 cc, ec, cu, eu;
			c.GetBox(out cc, out ec);
			under.GetBox(out cu, out eu);
			Vector3? ov = Overlap(cc, ec, cu, eu);
			if (ov == null || cc.y <= cu.y || ov.Value.y >= ov.Value.x || ov.Value.y >= ov.Value.z)
				return;
			if (rb.velocity.y < 0f)
				rb.velocity = new Vector3(rb.velocity.x, 0f, rb.velocity.z);
			rb.transform.position += Vector3.up * (ov.Value.y + 0.0001f);
		}

		// Enabled colliders on active objects.
		static List<Collider> Live()
		{
			List<Collider> list = new List<Collider>();
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
				if (c.enabled)
					list.Add(c);
			return list;
		}

		static bool Alive(Collider c)
		{
			return c != null && c.enabled && c.gameObject.activeInHierarchy;
		}

		// To the collider's object and, as in the engine, to its body's object when that is another.
		static void Send(Collider to, string message, object arg)
		{
			if (!Alive(to))
				return;
			to.gameObject.SendEngineMessage(message, arg);
			Rigidbody rb = to.attachedRigidbody;
			if (rb != null && rb.gameObject != to.gameObject)
				rb.gameObject.SendEngineMessage(message, arg);
		}

		// Overlap depth per axis of two boxes (centre, half size), or null when they do not overlap.
		static Vector3? Overlap(Vector3 ca, Vector3 ea, Vector3 cb, Vector3 eb)
		{
			Vector3 o = new Vector3(
				ea.x + eb.x - Mathf.Abs(ca.x - cb.x),
				ea.y + eb.y - Mathf.Abs(ca.y - cb.y),
				ea.z + eb.z - Mathf.Abs(ca.z - cb.z));
			if (o.x <= 0f || o.y <= 0f || o.z <= 0f)
				return null;
			return o;
		}

		// Picks the axis the boxes entered along (the one whose overlap the relative velocity made
		// most recently, y only when its overlap is the least; least overlap when not moving), reverses each moving body's velocity on it
		// when heading into the other (along y it stops: no bounce), and pushes the moving bodies
		// out along it (a landing body is left to Land).
		static void Bounce(Collider a, Collider b, Rigidbody ra, Rigidbody rb, Vector3 rel)
		{
			Vector3 ca, ea, cb, eb;
			a.GetBox(out ca, out ea);
			b.GetBox(out cb, out eb);
			Vector3? ov = Overlap(ca, ea, cb, eb);
			if (ov == null)
				return;
			Vector3 o = ov.Value;
			int axis = -1;
			float best = float.MaxValue;
			for (int k = 0; k < 3; k++)
			{
				float speed = Mathf.Abs(At(rel, k));
				if (speed > 1e-6f && At(o, k) / speed < best && (k != 1 || o.y < Mathf.Min(o.x, o.z)))
				{
					best = At(o, k) / speed;
					axis = k;
				}
			}
			if (axis < 0)
			{
				axis = 0;
				for (int k = 1; k < 3; k++)
					if (At(o, k) < At(o, axis))
						axis = k;
			}
			bool movA = ra != null && ra.IsMoving, movB = rb != null && rb.IsMoving;
			float push = (movA && movB ? At(o, axis) * 0.5f : At(o, axis)) + 0.001f;
			if (movA)
				Reflect(ra, axis, At(cb, axis) - At(ca, axis), push);
			if (movB)
				Reflect(rb, axis, At(ca, axis) - At(cb, axis), push);
		}

		static void Reflect(Rigidbody body, int axis, float towardOther, float push)
		{
			if (body.Frozen((RigidbodyConstraints)(2 << axis)))
				return;
			float v = At(body.velocity, axis);
			if (v * towardOther > 0f)
				body.velocity -= Axis(axis, (axis == 1 ? 1f : 2f) * v);
			if (axis != 1 || towardOther > 0f)
				body.transform.position += Axis(axis, towardOther > 0f ? -push : push);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (Collider c in Live())
			{
				float dist;
				if (Slab(c, ray.origin, ray.direction, maxDistance, 0f, out dist) && (!found || dist < hitInfo.distance))
				{
					found = true;
					hitInfo.collider = c;
					hitInfo.distance = dist;
					hitInfo.point = ray.origin + ray.direction * dist;
				}
			}
			return found;
		}

		// Every collider the capsule between point1 and point2 touches when swept along direction:
		// rays from points along the capsule's segment against boxes grown by the radius.
		public static RaycastHit[] CapsuleCastAll(Vector3 point1, Vector3 point2, float radius, Vector3 direction, float maxDistance = float.PositiveInfinity)
		{
			Vector3 dir = direction.normalized;
			float len = Vector3.Distance(point1, point2);
			int n = radius > 0f ? Mathf.Max(1, Mathf.CeilToInt(len / radius)) : 1;
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Live())
			{
				RaycastHit hit = new RaycastHit();
				bool found = false;
				for (int i = 0; i <= n; i++)
				{
					Vector3 from = Vector3.Lerp(point1, point2, (float)i / n);
					float dist;
					if (Slab(c, from, dir, maxDistance, radius, out dist) && (!found || dist < hit.distance))
					{
						found = true;
						hit.collider = c;
						hit.distance = dist;
						hit.point = from + dir * dist;
					}
				}
				if (found)
					hits.Add(hit);
			}
			return hits.ToArray();
		}

		static float At(Vector3 v, int k)
		{
			return k == 0 ? v.x : k == 1 ? v.y : v.z;
		}

		static Vector3 Axis(int k, float value)
		{
			return new Vector3(k == 0 ? value : 0f, k == 1 ? value : 0f, k == 2 ? value : 0f);
		}

		// Ray against the collider's box grown by grow (slab test); dist is 0 from inside.
		static bool Slab(Collider c, Vector3 origin, Vector3 dir, float maxDistance, float grow, out float dist)
		{
			Vector3 center, e;
			c.GetBox(out center, out e);
			float tmin = 0f, tmax = maxDistance;
			dist = 0f;
			for (int k = 0; k < 3; k++)
			{
				float lo = At(center, k) - At(e, k) - grow, hi = At(center, k) + At(e, k) + grow, o = At(origin, k), d = At(dir, k);
				if (Mathf.Abs(d) < 1e-8f)
				{
					if (o < lo || o > hi)
						return false;
					continue;
				}
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				tmin = Mathf.Max(tmin, t1);
				tmax = Mathf.Min(tmax, t2);
				if (tmin > tmax)
					return false;
			}
			dist = tmin;
			return true;
		}
	}
}
