// Stand-in for Unity's Rigidbody: velocity and spin that Physics integrates each fixed step
// (gravity, drag, forces and torques), unless the body is kinematic.
using System;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public class Rigidbody : Component
	{
		// Unity's default cap on the spin, in radians per second.
		const float MaxAngularVelocity = 7f;

		public Vector3 velocity;
		public Vector3 angularVelocity;    // world axes, radians per second
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public bool useGravity = true;
		public bool isKinematic;

		// Pushes gathered since the last step: per-second accelerations and instant changes.
		Vector3 accelerationSum, velocityChangeSum, angularAccelerationSum, angularChangeSum;

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

		public void AddForce(Vector3 force, ForceMode mode)
		{
			Add(ref accelerationSum, ref velocityChangeSum, force, mode);
		}

		public void AddRelativeForce(Vector3 force, ForceMode mode) { AddForce(transform.TransformDirection(force), mode); }

		// The body's inertia is taken as its mass about every axis.
		public void AddTorque(Vector3 torque) { AddTorque(torque, ForceMode.Force); }

		public void AddTorque(Vector3 torque, ForceMode mode)
		{
			Add(ref angularAccelerationSum, ref angularChangeSum, torque, mode);
		}

		public void AddRelativeTorque(Vector3 torque, ForceMode mode) { AddTorque(transform.TransformDirection(torque), mode); }

		void Add(ref Vector3 perSecond, ref Vector3 instant, Vector3 amount, ForceMode mode)
		{
			float m = mass > 0f ? mass : 1f;
			switch (mode)
			{
				case ForceMode.Force: perSecond += amount / m; break;
				case ForceMode.Acceleration: perSecond += amount; break;
				case ForceMode.Impulse: instant += amount / m; break;
				case ForceMode.VelocityChange: instant += amount; break;
			}
		}

		// One fixed step: forces and gravity change the velocities, drag slows them, and the
		// velocities move and turn the transform.
		internal void Step(float dt)
		{
			if (isKinematic)
			{
				ClearForces();
				return;
			}
			Vector3 a = accelerationSum;
			if (useGravity) a += Physics.gravity;
			velocity += a * dt + velocityChangeSum;
			velocity *= Math.Max(0f, 1f - drag * dt);
			angularVelocity += angularAccelerationSum * dt + angularChangeSum;
			angularVelocity *= Math.Max(0f, 1f - angularDrag * dt);
			if (angularVelocity.magnitude > MaxAngularVelocity) angularVelocity = angularVelocity.normalized * MaxAngularVelocity;
			ClearForces();

			Transform t = transform;
			t.position += velocity * dt;
			float spin = angularVelocity.magnitude * dt * Mathf.Rad2Deg;
			if (spin > 0f) t.rotation = Quaternion.AngleAxis(spin, angularVelocity) * t.rotation;
		}

		void ClearForces()
		{
			accelerationSum = Vector3.zero;
			velocityChangeSum = Vector3.zero;
			angularAccelerationSum = Vector3.zero;
			angularChangeSum = Vector3.zero;
		}
	}
}
