// Stand-in for Unity's Physics, done plainly: rigidbodies move each fixed step, colliders are spheres
// around their shapes for trigger/collision Enter, Stay and Exit (except between layers the
// collision matrix ignores) and for the ray and overlap queries.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		static Vector3 gravityField = new Vector3(0f, -9.81f, 0f);

		public static Vector3 gravity
		{
			get { return gravityField; }
			set { gravityField = value; }
		}

		// The layer collision matrix of the project's physics settings: bit j of ignored[i] set
		// means layers i and j neither collide nor trigger (queries are not affected).
		static readonly int[] ignored = new int[32];

		public static void IgnoreLayerCollision(int layer1, int layer2) { IgnoreLayerCollision(layer1, layer2, true); }

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			if (layer1 < 0 || layer1 >= 32 || layer2 < 0 || layer2 >= 32) return;
			if (ignore)
			{
				ignored[layer1] |= 1 << layer2;
				ignored[layer2] |= 1 << layer1;
			}
			else
			{
				ignored[layer1] &= ~(1 << layer2);
				ignored[layer2] &= ~(1 << layer1);
			}
		}

		public static bool GetIgnoreLayerCollision(int layer1, int layer2)
		{
			if (layer1 < 0 || layer1 >= 32 || layer2 < 0 || layer2 >= 32) return false;
			return (ignored[layer1] & (1 << layer2)) != 0;
		}

		// The pairs that touched at the last step, in the order they began.
		static readonly List<Pair> touching = new List<Pair>();

		class Pair
		{
			public Collider a, b;
			public bool trigger;
		}

		// One fixed step; the engine calls it after the FixedUpdates.
		internal static void Simulate(float dt)
		{
			foreach (GameObject go in Runtime.SceneObjects())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					Rigidbody body = c as Rigidbody;
					if (!ReferenceEquals(body, null) && !body.destroyed) body.Step(dt);
				}
			}
			UpdateContacts();
		}

		// Colliders taking part in physics, in scene order.
		static List<Collider> LiveColliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Runtime.SceneObjects())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					Collider col = c as Collider;
					if (!ReferenceEquals(col, null) && col.Live) list.Add(col);
				}
			}
			return list;
		}

		static bool Moving(Rigidbody body) { return !ReferenceEquals(body, null) && !body.isKinematic; }

		// Which pairs touch now, then Enter for new ones, Stay for ongoing ones and Exit for
		// those that came apart. A pair whose collider was destroyed, disabled or deactivated
		// ends without a message, as in Unity.
		static void UpdateContacts()
		{
			List<Collider> live = LiveColliders();
			int n = live.Count;
			Vector3[] centers = new Vector3[n];
			float[] radii = new float[n];
			Rigidbody[] bodies = new Rigidbody[n];
			for (int i = 0; i < n; i++)
			{
				live[i].WorldSphere(out centers[i], out radii[i]);
				bodies[i] = live[i].attachedRigidbody;
			}

			List<Pair> now = new List<Pair>();
			for (int i = 0; i < n; i++)
				for (int j = i + 1; j < n; j++)
				{
					Rigidbody ba = bodies[i], bb = bodies[j];
					if (ReferenceEquals(ba, null) && ReferenceEquals(bb, null)) continue;
					if (ReferenceEquals(ba, bb)) continue;
					if (GetIgnoreLayerCollision(live[i].gameObject.layer, live[j].gameObject.layer)) continue;
					bool trigger = live[i].isTrigger || live[j].isTrigger;
					// Solid colliders report collisions only when one of them is a moving (non-kinematic) body.
					if (!trigger && !Moving(ba) && !Moving(bb)) continue;
					float reach = radii[i] + radii[j];
					if ((centers[i] - centers[j]).sqrMagnitude >= reach * reach) continue;
					Pair p = new Pair();
					p.a = live[i];
					p.b = live[j];
					p.trigger = trigger;
					now.Add(p);
				}

			List<Pair> before = new List<Pair>(touching);
			List<Pair> entered = new List<Pair>(), stayed = new List<Pair>(), exited = new List<Pair>();
			touching.Clear();
			foreach (Pair p in before)
			{
				Pair still = Find(now, p);
				if (still != null && still.trigger == p.trigger)
				{
					stayed.Add(p);
					touching.Add(p);
					now.Remove(still);
				}
				else if (p.a.Live && p.b.Live) exited.Add(p);
			}
			foreach (Pair p in now)
			{
				entered.Add(p);
				touching.Add(p);
			}

			foreach (Pair p in exited) Notify(p, "Exit");
			foreach (Pair p in entered) Notify(p, "Enter");
			foreach (Pair p in stayed) Notify(p, "Stay");
		}

		static Pair Find(List<Pair> list, Pair p)
		{
			foreach (Pair q in list)
				if (ReferenceEquals(q.a, p.a) && ReferenceEquals(q.b, p.b) || ReferenceEquals(q.a, p.b) && ReferenceEquals(q.b, p.a)) return q;
			return null;
		}

		static void Notify(Pair p, string phase)
		{
			string message = (p.trigger ? "OnTrigger" : "OnCollision") + phase;
			Deliver(p.a, p.b, message, p.trigger, phase != "Exit");
			Deliver(p.b, p.a, message, p.trigger, phase != "Exit");
		}

		// Sends one side's message to its collider's object and, when its Rigidbody sits on an
		// ancestor, to that object too.
		static void Deliver(Collider self, Collider other, string message, bool trigger, bool withContact)
		{
			if (self.destroyed || other.destroyed) return;
			object arg = trigger ? (object)other : MakeCollision(self, other, withContact);
			GameObject own = self.gameObject;
			Messages.Send(own, message, arg);
			Rigidbody body = self.attachedRigidbody;
			if (!ReferenceEquals(body, null) && !ReferenceEquals(body.gameObject, own)) Messages.Send(body.gameObject, message, arg);
		}

		static Collision MakeCollision(Collider self, Collider other, bool withContact)
		{
			Collision c = new Collision();
			c.colliderField = other;
			Rigidbody selfBody = self.attachedRigidbody, otherBody = other.attachedRigidbody;
			Vector3 vs = ReferenceEquals(selfBody, null) ? Vector3.zero : selfBody.velocity;
			Vector3 vo = ReferenceEquals(otherBody, null) ? Vector3.zero : otherBody.velocity;
			c.relativeVelocityField = vo - vs;
			if (!withContact)
			{
				c.contactsField = new ContactPoint[0];
				return c;
			}
			Vector3 cs, co;
			float rs, ro;
			self.WorldSphere(out cs, out rs);
			other.WorldSphere(out co, out ro);
			Vector3 normal = (cs - co).normalized;
			if (normal.sqrMagnitude == 0f) normal = Vector3.up;
			ContactPoint contact = new ContactPoint();
			contact.normalField = normal;
			contact.pointField = ((cs - normal * rs) + (co + normal * ro)) * 0.5f;
			c.contactsField = new ContactPoint[] { contact };
			return c;
		}

		static bool InMask(Collider c, int layerMask)
		{
			int layer = c.gameObject.layer;
			return layer >= 0 && layer < 32 && (layerMask & (1 << layer)) != 0;
		}

		// Queries

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			RaycastHit hit;
			return Cast(origin, origin, 0f, direction, distance, layerMask, out hit);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return Cast(origin, origin, 0f, direction, distance, layerMask, out hitInfo);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return Cast(ray.origin, ray.origin, 0f, ray.direction, distance, layerMask, out hitInfo);
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			Vector3 d = end - start;
			return Cast(start, start, 0f, d, d.magnitude, layerMask, out hitInfo);
		}

		// Sweeps the capsule between point1 and point2 (of that radius) along direction.
		public static bool CapsuleCast(Vector3 point1, Vector3 point2, float radius, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return Cast(point1, point2, radius, direction, distance, layerMask, out hitInfo);
		}

		// Every collider whose sphere reaches into this one, on any layer.
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in LiveColliders())
			{
				Vector3 center;
				float r;
				c.WorldSphere(out center, out r);
				float reach = radius + r;
				if ((center - position).sqrMagnitude <= reach * reach) found.Add(c);
			}
			return found.ToArray();
		}

		// The nearest collider (in the mask) that a capsule from p1 to p2 of the given radius meets
		// moving along direction within distance; a ray is the capsule of one point and radius 0.
		// Colliders the capsule already touches where it starts are not hit, as in Unity.
		static bool Cast(Vector3 p1, Vector3 p2, float radius, Vector3 direction, float distance, int layerMask, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			if (d.sqrMagnitude == 0f || distance < 0f || float.IsNaN(distance)) return false;
			bool found = false;
			float best = float.PositiveInfinity;
			foreach (Collider c in LiveColliders())
			{
				if (!InMask(c, layerMask)) continue;
				Vector3 center;
				float r;
				c.WorldSphere(out center, out r);
				float t;
				if (!FirstTouch(p1, p2, radius, d, distance, center, r, out t) || t >= best) continue;
				best = t;
				found = true;
				Vector3 s = ClosestOnSegment(center, p1 + d * t, p2 + d * t);
				Vector3 normal = (s - center).normalized;
				if (normal.sqrMagnitude == 0f) normal = -d;
				hitInfo = new RaycastHit();
				hitInfo.colliderField = c;
				hitInfo.distance = t;
				hitInfo.normal = normal;
				hitInfo.point = center + normal * r;
			}
			return found;
		}

		// How far the capsule moves before it meets the sphere (center, r), if within maxDistance.
		static bool FirstTouch(Vector3 p1, Vector3 p2, float radius, Vector3 d, float maxDistance, Vector3 center, float r, out float t)
		{
			t = 0f;
			float reach = radius + r;
			if (p1 == p2)
			{
				// A sphere moving along a line: solve |p1 + d t - center| = reach.
				Vector3 m = p1 - center;
				float b = Vector3.Dot(m, d);
				float c = m.sqrMagnitude - reach * reach;
				if (c <= 0f) return false;
				float disc = b * b - c;
				if (disc < 0f) return false;
				t = -b - (float)Math.Sqrt(disc);
				return t >= 0f && t <= maxDistance;
			}
			// The gap to the moving segment is convex in t: find its lowest point, then the first
			// place before it where the gap closes.
			if (Gap(p1, p2, d, 0f, center) <= reach) return false;
			float upper = Math.Min(maxDistance, (center - p1).magnitude + (p2 - p1).magnitude + reach);
			float lo = 0f, hi = upper;
			for (int i = 0; i < 100; i++)
			{
				float m1 = lo + (hi - lo) / 3f, m2 = hi - (hi - lo) / 3f;
				if (Gap(p1, p2, d, m1, center) < Gap(p1, p2, d, m2, center)) hi = m2;
				else lo = m1;
			}
			float lowest = (lo + hi) * 0.5f;
			if (Gap(p1, p2, d, lowest, center) > reach) return false;
			float open = 0f, shut = lowest;
			for (int i = 0; i < 60; i++)
			{
				float mid = (open + shut) * 0.5f;
				if (Gap(p1, p2, d, mid, center) > reach) open = mid;
				else shut = mid;
			}
			t = shut;
			return true;
		}

		static float Gap(Vector3 p1, Vector3 p2, Vector3 d, float t, Vector3 center)
		{
			Vector3 a = p1 + d * t, b = p2 + d * t;
			return (ClosestOnSegment(center, a, b) - center).magnitude;
		}

		static Vector3 ClosestOnSegment(Vector3 q, Vector3 a, Vector3 b)
		{
			Vector3 ab = b - a;
			float len = ab.sqrMagnitude;
			if (len == 0f) return a;
			float t = Mathf.Clamp01(Vector3.Dot(q - a, ab) / len);
			return a + ab * t;
		}
	}
}
