// Stand-in for Unity's Rigidbody (UnityEngine): after each FixedUpdate, forces and velocity (with
// drag) move the transform unless kinematic; MovePosition lands at that step. No gravity, no collisions.
using System;

namespace UnityEngine
{
	public sealed class Rigidbody : Component
	{
		Vector3 m_velocity, m_dv, m_target;
		bool m_moving;

		public Vector3 velocity { get { return m_velocity; } set { m_velocity = value; } }
		public bool isKinematic { get; set; }
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		// A force over one physics step, on a mass of 1.
		public void AddForce(Vector3 force) { m_dv += force * UnityHost.frameTime; }
		public void AddRelativeForce(Vector3 force) { AddForce(transform.rotation * force); }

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
