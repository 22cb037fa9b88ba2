// Stand-in for Unity's Transform: a real hierarchy of local position, rotation and scale, with
// the world pose worked out through the parents, and Unity's Space for Rotate and Translate.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World = 0, Self = 1 }

	public class Transform : Component, IEnumerable
	{
		// The children, in order. The engine core reads and changes this list.
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentField;
		Vector3 localPositionField;
		Quaternion localRotationField = Quaternion.identity;
		Vector3 localScaleField = Vector3.one;

		protected Transform() { }

		// Local pose

		public Vector3 localPosition
		{
			get { return localPositionField; }
			set { localPositionField = value; }
		}

		public Quaternion localRotation
		{
			get { return localRotationField; }
			set { localRotationField = Quaternion.Normalized(value); }
		}

		public Vector3 localScale
		{
			get { return localScaleField; }
			set { localScaleField = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotationField.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		// World pose

		public Vector3 position
		{
			get { return HasParent ? parentField.TransformPoint(localPositionField) : localPositionField; }
			set { localPositionField = HasParent ? parentField.InverseTransformPoint(value) : value; }
		}

		public Quaternion rotation
		{
			get { return HasParent ? parentField.rotation * localRotationField : localRotationField; }
			set { localRotation = HasParent ? Quaternion.Inverse(parentField.rotation) * value : value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		// The world scale, taken axis by axis through the parents.
		public Vector3 lossyScale
		{
			get { return HasParent ? Vector3.Scale(parentField.lossyScale, localScaleField) : localScaleField; }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
			set { rotation = Quaternion.FromToRotation(Vector3.right, value); }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
			set { rotation = Quaternion.FromToRotation(Vector3.up, value); }
		}

		// Hierarchy

		bool HasParent { get { return !ReferenceEquals(parentField, null); } }

		// Setting the parent keeps the world position, rotation and scale.
		public Transform parent
		{
			get { return parentField; }
			set
			{
				if (ReferenceEquals(value, parentField)) return;
				for (Transform t = value; !ReferenceEquals(t, null); t = t.parentField)
					if (ReferenceEquals(t, this))
					{
						Debug.LogError("Cannot make " + name + " a child of itself or of its own child.");
						return;
					}
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				Vector3 worldScale = lossyScale;
				bool wasActive = gameObject.activeInHierarchy;
				DetachFromParent();
				parentField = value;
				if (HasParent) value.children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
				localScaleField = HasParent ? Divide(worldScale, value.lossyScale) : worldScale;
				ActivationMoved(wasActive);
			}
		}

		// A move under an inactive parent (or out from under one) switches the object's scripts.
		void ActivationMoved(bool wasActive)
		{
			GameObject go = gameObject;
			if (!go.inScene || go.destroyed || Runtime.building > 0) return;
			bool isActive = go.activeInHierarchy;
			if (wasActive && !isActive) Runtime.Deactivated(go);
			else if (!wasActive && isActive) Runtime.Activated(go);
		}

		static Vector3 Divide(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x != 0f ? a.x / b.x : 0f, b.y != 0f ? a.y / b.y : 0f, b.z != 0f ? a.z / b.z : 0f);
		}

		// Leaves the parent's children without touching the local values (used when destroying).
		internal void DetachFromParent()
		{
			if (HasParent) Runtime.RemoveSame(parentField.children, this);
			parentField = null;
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (!ReferenceEquals(t.parentField, null)) t = t.parentField;
				return t;
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		// A child by name, or a descendant by a path of names separated by '/'.
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform next = null;
				foreach (Transform c in t.children)
					if (!c.destroyed && c.name == part)
					{
						next = c;
						break;
					}
				if (ReferenceEquals(next, null)) return null;
				t = next;
			}
			return t;
		}

		// Conversions between local and world space

		public Vector3 TransformPoint(Vector3 position)
		{
			Vector3 p = localPositionField + localRotationField * Vector3.Scale(localScaleField, position);
			return HasParent ? parentField.TransformPoint(p) : p;
		}

		public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }

		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 p = HasParent ? parentField.InverseTransformPoint(position) : position;
			return Divide(Quaternion.Inverse(localRotationField) * (p - localPositionField), localScaleField);
		}

		// Directions turn with the rotation only; scale does not change them.
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		public Vector3 InverseTransformDirection(Vector3 direction) { return Quaternion.Inverse(rotation) * direction; }

		// Moving and turning

		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }

		public void Translate(Vector3 translation, Space relativeTo)
		{
			if (relativeTo == Space.World) position += translation;
			else position += TransformDirection(translation);
		}

		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }

		public void Translate(float x, float y, float z, Space relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }

		public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles, Space.Self); }

		// Self turns about the object's own axes, World about the world's.
		public void Rotate(Vector3 eulerAngles, Space relativeTo)
		{
			Quaternion turn = Quaternion.Euler(eulerAngles);
			if (relativeTo == Space.Self) localRotation = localRotationField * turn;
			else rotation = turn * rotation;
		}

		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo) { Rotate(new Vector3(xAngle, yAngle, zAngle), relativeTo); }

		public void LookAt(Transform target)
		{
			if (target) LookAt(target.position);
		}

		// Turns forward towards the point, keeping up towards the world's up.
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 direction = worldPosition - position;
			if (direction.sqrMagnitude < 1e-12f) return;
			rotation = Quaternion.LookRotation(direction, Vector3.up);
		}
	}
}
