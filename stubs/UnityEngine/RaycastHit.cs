// Stand-in for Unity's RaycastHit: what a ray or a cast hit, where, and the surface normal there.
namespace UnityEngine
{
	public struct RaycastHit
	{
		internal Collider colliderField;

		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get { return colliderField; } }
		public Rigidbody rigidbody { get { return colliderField != null ? colliderField.attachedRigidbody : null; } }

		// The hit rigidbody's Transform, or the collider's when it has no rigidbody.
		public Transform transform
		{
			get
			{
				Rigidbody body = rigidbody;
				if (body != null) return body.transform;
				return colliderField != null ? colliderField.transform : null;
			}
		}
	}
}
