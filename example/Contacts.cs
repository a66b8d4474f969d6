/*
 * Resolves collisions by hand on each step. Every active puck is tested against each active
 * SphereCollider (paddles and field blocks) and against the side wall on its own side. Hit then
 * bounces the puck, pushes it back out and sends OnCollisionEnter to both objects. Pucks carry
 * CapsuleColliders, so they never collide with one another here.
 */
using UnityEngine;

/// <summary>
/// The physics engine's part that the stand-in leaves to the host: pucks bounce off the paddles,
/// the field blocks and the side walls, and both sides get OnCollisionEnter as Unity sends it.
/// </summary>
public static class Contacts
{
	public static void Step()
	{
		// Loops over a copy, so OnCollisionEnter handlers that add or remove pucks during the loop
		// don't break it.
		foreach (GameObject puck in GameControl.Instance.puckList.ToArray())
		{
			if (puck == null || !puck.activeSelf)
			{
				continue;
			}
			float radius = puck.GetComponent<PuckPlayableAlloc>().scale;
			foreach (SphereCollider other in Object.FindObjectsOfType<SphereCollider>())
			{
				PaddlePlayableAlloc paddle = other.GetComponent<PaddlePlayableAlloc>();
				// The contact distance is the sum of the two radii: a puck of scale 1 beside a
				// block of radius 2 bounces once closer than 3 units.
				float reach = radius + (paddle != null ? paddle.scale * other.transform.localScale.x : other.radius);
				Hit(puck, other, other.transform.position, reach);
			}
			Vector3 pos = puck.transform.position;
			// A puck at x 19.5 with radius 1 reaches 20.5, which passes HalfWidth 20.
			if (Mathf.Abs(pos.x) + radius > GameScene.HalfWidth)
			{
				// Picks the wall whose x has the same sign as the puck's x, meaning the wall on
				// the puck's side.
				GameObject wall = System.Array.Find(GameObject.FindGameObjectsWithTag("Wall"), w => w.transform.position.x * pos.x > 0);
				Hit(puck, null, new Vector3(pos.x < 0 ? -GameScene.HalfWidth : GameScene.HalfWidth, pos.y, pos.z), radius, wall);
			}
		}
	}

	static void Hit(GameObject puck, Collider other, Vector3 otherPos, float reach, GameObject wall = null)
	{
		Rigidbody rb = puck.GetComponent<Rigidbody>();
		Vector3 offset = rb.position - otherPos;
		offset.y = 0;
		// A zero offset gives no direction to push along, so that case is skipped as well.
		if (offset.magnitude >= reach || offset.magnitude == 0)
		{
			return;
		}
		Vector3 normal = wall != null ? new Vector3(otherPos.x < 0 ? 1 : -1, 0, 0) : offset.normalized;
		Rigidbody otherRb = other != null ? other.GetComponent<Rigidbody>() : null;
		Vector3 relative = rb.velocity - (otherRb != null ? otherRb.velocity : Vector3.zero);
		float approach = relative.x * normal.x + relative.z * normal.z;
		// The bodies are already moving apart, so there is no bounce; without this a puck that
		// still overlaps would be flipped back.
		if (approach >= 0)
		{
			return;
		}
		// Reflects the closing speed. With velocity (0,0,-10) against a resting paddle and normal
		// (0,0,1), approach is -10 and the velocity becomes (0,0,10).
		rb.velocity -= normal * (2 * approach);
		// Places the puck exactly at contact distance, so it doesn't start the next step still
		// overlapping.
		rb.position = otherPos + normal * reach;
		Vector3 point = rb.position - normal * (reach / 2);
		GameObject otherObj = wall != null ? wall : other.gameObject;
		puck.SendMessage("OnCollisionEnter", new Collision { gameObject = otherObj, collider = other, relativeVelocity = relative, contacts = new[] { new ContactPoint(point, normal) } }, SendMessageOptions.DontRequireReceiver);
		// The other side gets the reversed normal and velocity; DontRequireReceiver lets objects
		// without a handler ignore the message.
		otherObj.SendMessage("OnCollisionEnter", new Collision { gameObject = puck, collider = puck.GetComponent<Collider>(), relativeVelocity = -relative, contacts = new[] { new ContactPoint(point, -normal) } }, SendMessageOptions.DontRequireReceiver);
	}
}
