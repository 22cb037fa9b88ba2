// Stand-in for Unity's Collider: a shape on an object that Physics treats as a sphere around
// the shape, for triggers, collisions, raycasts and overlap tests alike.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		// The Rigidbody on this object or the nearest ancestor that has one.
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; !ReferenceEquals(t, null); t = t.parent)
				{
					Rigidbody body = t.gameObject.GetComponent<Rigidbody>();
					if (!ReferenceEquals(body, null)) return body;
				}
				return null;
			}
		}

		// The world-space box around the shape.
		public Bounds bounds { get { return WorldBounds(); } }

		internal virtual Bounds WorldBounds()
		{
			Vector3 center, halfSize;
			LocalBox(out center, out halfSize);
			Transform t = transform;
			Vector3 h = Vector3.Scale(halfSize, Abs(t.lossyScale));
			Vector3 r = t.rotation * new Vector3(h.x, 0f, 0f);
			Vector3 u = t.rotation * new Vector3(0f, h.y, 0f);
			Vector3 f = t.rotation * new Vector3(0f, 0f, h.z);
			Vector3 extents = new Vector3(
				Math.Abs(r.x) + Math.Abs(u.x) + Math.Abs(f.x),
				Math.Abs(r.y) + Math.Abs(u.y) + Math.Abs(f.y),
				Math.Abs(r.z) + Math.Abs(u.z) + Math.Abs(f.z));
			return new Bounds(t.TransformPoint(center), extents * 2f);
		}

		// The centre and half size of the shape's box in local space; a plain collider is a unit cube.
		internal virtual void LocalBox(out Vector3 center, out Vector3 halfSize)
		{
			center = Vector3.zero;
			halfSize = new Vector3(0.5f, 0.5f, 0.5f);
		}

		// The sphere the queries use, in world space: one around the scaled shape.
		internal virtual void WorldSphere(out Vector3 center, out float radius)
		{
			Vector3 c, halfSize;
			LocalBox(out c, out halfSize);
			center = transform.TransformPoint(c);
			radius = Vector3.Scale(halfSize, transform.lossyScale).magnitude;
		}

		internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }

		// Takes part in physics: enabled, alive, on an active object in the scene.
		internal bool Live
		{
			get
			{
				if (destroyed || !enabled) return false;
				GameObject go = gameObject;
				return !ReferenceEquals(go, null) && !go.destroyed && go.inScene && go.activeInHierarchy;
			}
		}
	}
}
