// Stand-in for the Unity engine (UnityEngine): plain 2D physics. Bodies integrate velocity (no gravity,
// no bounce); colliders are axis-aligned boxes around their object's position; contacts give
// OnCollisionEnter2D/Exit2D or OnTriggerEnter2D/Exit2D once when an overlap starts and ends.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Rigidbody2D : Component
	{
		Vector2 vel;
		float angVel;
		internal bool sleeping;

		public Vector2 velocity { get { return vel; } set { vel = value; sleeping = false; } }
		public float angularVelocity { get { return angVel; } set { angVel = value; sleeping = false; } }
		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public float gravityScale { get; set; } = 1f;   // kept, not used: there is no gravity here
		public bool isKinematic { get; set; }

		public void AddForce(Vector2 force)
		{
			if (isKinematic) return;
			vel += force * (Time.fixedDeltaTime / mass);
			sleeping = false;
		}
		// A push off the centre also turns the body: the torque is the lever arm crossed with the force.
		public void AddForceAtPosition(Vector2 force, Vector2 position)
		{
			AddForce(force);
			Vector2 arm = position - (Vector2)transform.position;
			AddTorque((arm.x * force.y - arm.y * force.x) * Mathf.Rad2Deg);
		}
		public void AddTorque(float torque)
		{
			if (isKinematic) return;
			// The change in spin here is torque divided by mass. Unity divides torque by the
			// body's rotational inertia instead.
			angVel += torque * Time.fixedDeltaTime / mass;
			sleeping = false;
		}
		public void Sleep() { sleeping = true; }
		public void WakeUp() { sleeping = false; }

		internal void Integrate(float dt)
		{
			vel *= 1f / (1f + drag * dt);
			angVel *= 1f / (1f + angularDrag * dt);
			Transform t = transform;
			if (vel.x != 0f || vel.y != 0f) t.position = t.position + new Vector3(vel.x * dt, vel.y * dt, 0f);
			if (angVel != 0f) t.rotation = Quaternion.AngleAxis(angVel * dt, Vector3.forward) * t.rotation;
		}

		internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
		{
			var s = (Rigidbody2D)src;
			vel = s.vel; angVel = s.angVel; mass = s.mass; drag = s.drag; angularDrag = s.angularDrag;
			gravityScale = s.gravityScale; isKinematic = s.isKinematic;
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }

		internal virtual Vector2 HalfSize(Vector3 scale) { return Vector2.zero; }

		internal bool Live { get { return !destroyed && isEnabled && go.activeInHierarchy; } }

		internal void Bounds(out float minX, out float minY, out float maxX, out float maxY)
		{
			Transform t = transform;
			Vector3 p = t.position;
			Vector2 h = HalfSize(t.lossyScale);
			minX = p.x - h.x; maxX = p.x + h.x; minY = p.y - h.y; maxY = p.y + h.y;
		}

		// The Rigidbody2D on this object or the nearest parent.
		internal Rigidbody2D Body
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parentT)
				{
					Rigidbody2D rb = t.go.GetComponent<Rigidbody2D>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
		{
			base.CopyFrom(src, map);
			isTrigger = ((Collider2D)src).isTrigger;
		}
	}

	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = new Vector2(1f, 1f);
		internal override Vector2 HalfSize(Vector3 s) { return new Vector2(Math.Abs(size.x * s.x) * 0.5f, Math.Abs(size.y * s.y) * 0.5f); }
		internal override void CopyFrom(Component src, Dictionary<Object, Object> map) { base.CopyFrom(src, map); size = ((BoxCollider2D)src).size; }
	}

	public sealed class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;
		internal override Vector2 HalfSize(Vector3 s)
		{
			float r = Math.Abs(radius) * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
			return new Vector2(r, r);
		}
		internal override void CopyFrom(Component src, Dictionary<Object, Object> map) { base.CopyFrom(src, map); radius = ((CircleCollider2D)src).radius; }
	}

	public sealed class Collision2D
	{
		internal Collision2D() { }
		public Collider2D collider { get; internal set; }
		public Rigidbody2D rigidbody { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Vector2 point { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public struct LayerMask
	{
		internal static readonly Dictionary<string, int> names = new Dictionary<string, int> { { "Default", 0 }, { "Ignore Raycast", 2 }, { "UI", 5 } };
		/// <summary>
		/// Only three built-in names are known here, so "TransparentFX" and "Water" give -1. In
		/// Unity they are built-in layers 1 and 4.
		/// </summary>
		public static int NameToLayer(string layerName) { return names.TryGetValue(layerName, out int i) ? i : -1; }
	}

	public static class Physics2D
	{
		static readonly bool[,] ignored = new bool[32, 32];
		const int DefaultRaycastLayers = ~(1 << 2);

		public static void IgnoreLayerCollision(int layer1, int layer2) { IgnoreLayerCollision(layer1, layer2, true); }
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			ignored[layer1 & 31, layer2 & 31] = ignore;
			ignored[layer2 & 31, layer1 & 31] = ignore;
		}

		// ---- ray casts: the same boxes; a zero direction returns the colliders under the point ----
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			List<RaycastHit2D> hits = Cast(origin, direction, distance, layerMask);
			return hits.Count > 0 ? hits[0] : new RaycastHit2D();
		}
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance)
		{
			return Cast(origin, direction, distance, DefaultRaycastLayers).ToArray();
		}

		static List<RaycastHit2D> Cast(Vector2 o, Vector2 d, float distance, int mask)
		{
			var found = new List<KeyValuePair<float, RaycastHit2D>>();
			float len = d.Magnitude();
			if (len > 1E-09f) d = d * (1f / len);
			foreach (Collider2D c in Engine.colliders)
			{
				if (!c.Live || (mask & (1 << (c.go.layer & 31))) == 0) continue;
				c.Bounds(out float minX, out float minY, out float maxX, out float maxY);
				float t;
				if (len <= 1E-09f)
				{
					if (o.x < minX || o.x > maxX || o.y < minY || o.y > maxY) continue;
					t = 0f;
				}
				else if (!Slab(o, d, distance, minX, minY, maxX, maxY, out t)) continue;
				found.Add(new KeyValuePair<float, RaycastHit2D>(t, new RaycastHit2D { collider = c, point = o + d * t }));
			}
			var sorted = new List<RaycastHit2D>();
			foreach (var kv in SortStable(found)) sorted.Add(kv.Value);
			return sorted;
		}
		static List<KeyValuePair<float, RaycastHit2D>> SortStable(List<KeyValuePair<float, RaycastHit2D>> list)
		{
			var idx = new List<int>();
			for (int i = 0; i < list.Count; i++) idx.Add(i);
			idx.Sort((a, b) => list[a].Key != list[b].Key ? list[a].Key.CompareTo(list[b].Key) : a.CompareTo(b));
			return idx.ConvertAll(i => list[i]);
		}
		static bool Slab(Vector2 o, Vector2 d, float distance, float minX, float minY, float maxX, float maxY, out float t)
		{
			float tmin = 0f, tmax = distance;
			t = 0f;
			if (!Axis(o.x, d.x, minX, maxX, ref tmin, ref tmax) || !Axis(o.y, d.y, minY, maxY, ref tmin, ref tmax)) return false;
			t = tmin;
			return true;
		}
		static bool Axis(float o, float d, float min, float max, ref float tmin, ref float tmax)
		{
			if (Math.Abs(d) < 1E-09f) return o >= min && o <= max;
			float t1 = (min - o) / d, t2 = (max - o) / d;
			if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
			tmin = Math.Max(tmin, t1);
			tmax = Math.Min(tmax, t2);
			return tmin <= tmax;
		}

		// ---- the fixed step ----
		struct Entry
		{
			public Collider2D c;
			public Rigidbody2D body;
			public float minX, minY, maxX, maxY;
		}
		struct Contact
		{
			public Collider2D a, b;
			public bool trigger;
		}

		static Dictionary<long, Contact> contacts = new Dictionary<long, Contact>();
		static readonly List<Entry> entries = new List<Entry>();

		internal static void Reset()
		{
			contacts.Clear();
			Array.Clear(ignored, 0, ignored.Length);
		}

		internal static void Step()
		{
			float dt = Time.fixedDeltaTime;
			List<Rigidbody2D> bodies = Engine.bodies;
			for (int i = 0, n = bodies.Count; i < n; i++)
			{
				Rigidbody2D rb = bodies[i];
				if (!rb.destroyed && !rb.sleeping && rb.go.activeInHierarchy) rb.Integrate(dt);
			}

			// sort and sweep on x
			entries.Clear();
			foreach (Collider2D c in Engine.colliders)
			{
				if (!c.Live) continue;
				var e = new Entry { c = c, body = c.Body };
				c.Bounds(out e.minX, out e.minY, out e.maxX, out e.maxY);
				entries.Add(e);
			}
			entries.Sort((p, q) => p.minX.CompareTo(q.minX));
			var now = new Dictionary<long, Contact>();
			var order = new List<long>();
			for (int i = 0; i < entries.Count; i++)
			{
				Entry a = entries[i];
				for (int j = i + 1; j < entries.Count && entries[j].minX <= a.maxX; j++)
				{
					Entry b = entries[j];
					if (b.minY > a.maxY || b.maxY < a.minY) continue;
					// A pair is skipped only when neither collider has a body. So here a kinematic
					// body gets collision messages against static colliders and other kinematic
					// bodies, which Unity by default does not send.
					if (a.body == null && b.body == null) continue;
					if (ReferenceEquals(a.body, b.body)) continue;
					if (ignored[a.c.go.layer & 31, b.c.go.layer & 31]) continue;
					bool aFirst = a.c.GetInstanceID() < b.c.GetInstanceID();
					Collider2D first = aFirst ? a.c : b.c, second = aFirst ? b.c : a.c;
					long key = ((long)first.GetInstanceID() << 32) | (uint)second.GetInstanceID();
					now[key] = new Contact { a = first, b = second, trigger = a.c.isTrigger || b.c.isTrigger };
					order.Add(key);
				}
			}
			Dictionary<long, Contact> before = contacts;
			contacts = now;
			foreach (var kv in before)
				if (!now.ContainsKey(kv.Key) && kv.Value.a.Live && kv.Value.b.Live) Notify(kv.Value, false);
			foreach (long key in order)
				if (!before.ContainsKey(key)) Notify(now[key], true);
		}

		static void Notify(Contact k, bool enter)
		{
			if (k.trigger)
			{
				string msg = enter ? "OnTriggerEnter2D" : "OnTriggerExit2D";
				SendBoth(k.a, msg, k.b);
				SendBoth(k.b, msg, k.a);
			}
			else
			{
				string msg = enter ? "OnCollisionEnter2D" : "OnCollisionExit2D";
				SendBoth(k.a, msg, new Collision2D { collider = k.b, rigidbody = k.b.Body });
				SendBoth(k.b, msg, new Collision2D { collider = k.a, rigidbody = k.a.Body });
			}
		}

		// To the collider's object, and to its Rigidbody2D's object when that is a parent.
		static void SendBoth(Collider2D c, string msg, object arg)
		{
			if (c.destroyed) return;
			Engine.SendToObject(c.go, msg, arg);
			Rigidbody2D rb = c.Body;
			if (rb != null && !ReferenceEquals(rb.go, c.go)) Engine.SendToObject(rb.go, msg, arg);
		}
	}
}
