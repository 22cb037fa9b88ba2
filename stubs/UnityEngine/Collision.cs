// Stand-in for Unity's Collision: what OnCollisionEnter/Stay/Exit receive about the other side.
namespace UnityEngine
{
	public class Collision
	{
		internal Collider colliderField;
		internal Vector3 relativeVelocityField;
		internal ContactPoint[] contactsField;

		public Collider collider { get { return colliderField; } }
		/// <summary>
		/// The collider's object; Unity prefers the attached Rigidbody's object when one exists.
		/// </summary>
		public GameObject gameObject { get { return colliderField != null ? colliderField.gameObject : null; } }
		public Transform transform { get { return colliderField != null ? colliderField.transform : null; } }
		public Rigidbody rigidbody { get { return colliderField != null ? colliderField.attachedRigidbody : null; } }
		public Vector3 relativeVelocity { get { return relativeVelocityField; } }
		public ContactPoint[] contacts { get { return contactsField; } }
	}
}
