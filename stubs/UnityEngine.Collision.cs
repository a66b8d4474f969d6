// Stand-in for Unity's Collision and ContactPoint (UnityEngine): the message OnCollisionEnter/Stay receives. Nothing
// detects collisions here; whoever drives the game builds one and sends it with SendMessage.
namespace UnityEngine
{
	public struct ContactPoint
	{
		public ContactPoint(Vector3 point, Vector3 normal) { this.point = point; this.normal = normal; }
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
	}

	public class Collision
	{
		GameObject m_go;

		public Collider collider { get; set; }
		/// <summary>The other object: set, else the collider's.</summary>
		public GameObject gameObject
		{
			get { return m_go != null ? m_go : collider != null ? collider.gameObject : null; }
			set { m_go = value; }
		}
		public Vector3 relativeVelocity { get; set; }
		public ContactPoint[] contacts { get; set; } = new ContactPoint[0];
	}
}
