// Stand-in for Unity's Rigidbody and ForceMode (UnityEngine): after each FixedUpdate, forces and velocity (with
// drag) move the transform unless kinematic; MovePosition lands at that step. No gravity, no collisions.
using System;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public sealed class Rigidbody : Component
	{
		Vector3 m_velocity, m_dv, m_target;
		bool m_moving;

		public Vector3 velocity { get { return m_velocity; } set { m_velocity = value; } }
		public bool isKinematic { get; set; }
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public float mass { get; set; } = 1f;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			float step = UnityHost.frameTime, m = mass > 0f ? mass : 1f;
			switch (mode)
			{
				case ForceMode.Force: m_dv += force * (step / m); break;
				case ForceMode.Acceleration: m_dv += force * step; break;
				case ForceMode.Impulse: m_dv += force / m; break;
				default: m_dv += force; break;
			}
		}

		public void AddRelativeForce(Vector3 force) { AddRelativeForce(force, ForceMode.Force); }
		public void AddRelativeForce(Vector3 force, ForceMode mode) { AddForce(transform.rotation * force, mode); }

		public void MovePosition(Vector3 position) { m_target = position; m_moving = true; }

		internal void Simulate(float dt)
		{
			if (!gameObject.activeInHierarchy) return;
			if (m_moving) { m_moving = false; transform.position = m_target; }
			if (isKinematic) { m_dv = Vector3.zero; return; }
			m_velocity = (m_velocity + m_dv) * Math.Max(0f, 1f - drag * dt);
			m_dv = Vector3.zero;
			transform.position += m_velocity * dt;
		}
	}
}
