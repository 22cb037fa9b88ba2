// Stand-in for Unity's BoxCollider: a box of size around center (local space); the physics
// queries use the sphere around it.
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override void LocalBox(out Vector3 c, out Vector3 halfSize)
		{
			c = center;
			halfSize = Abs(size) * 0.5f;
		}
	}
}
