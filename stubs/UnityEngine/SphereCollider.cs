// Stand-in for Unity's SphereCollider: a sphere of radius around center (local space), scaled
// by the largest axis of the object's scale.
using System;

namespace UnityEngine
{
	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override void LocalBox(out Vector3 c, out Vector3 halfSize)
		{
			c = center;
			halfSize = new Vector3(radius, radius, radius);
		}

		internal override void WorldSphere(out Vector3 c, out float r)
		{
			Vector3 s = Abs(transform.lossyScale);
			c = transform.TransformPoint(center);
			r = Math.Abs(radius) * Math.Max(s.x, Math.Max(s.y, s.z));
		}

		internal override Bounds WorldBounds()
		{
			Vector3 c;
			float r;
			WorldSphere(out c, out r);
			return new Bounds(c, new Vector3(r, r, r) * 2f);
		}
	}
}
