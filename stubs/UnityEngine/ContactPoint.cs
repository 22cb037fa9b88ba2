// Stand-in for Unity's ContactPoint: where two colliders touch and the normal there, pointing
// from the other collider towards the one receiving the message.
namespace UnityEngine
{
	public struct ContactPoint
	{
		internal Vector3 pointField, normalField;

		public Vector3 point { get { return pointField; } }
		public Vector3 normal { get { return normalField; } }
	}
}
