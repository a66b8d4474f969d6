/*
 * Each frame, sets the rigidbody's velocity to the transform's movement since the last frame. This
 * is per-frame movement, not divided by deltaTime. Enabling first records the start position.
 */
using UnityEngine;

public class PaddleVelocityUpdate : MonoBehaviour {

    private Vector3 oldPos;

    void OnEnable()
    {
        oldPos = transform.position;
    }

    void Update()
    {
        rigidbody.velocity = transform.position - oldPos;
        oldPos = transform.position;
    }

}
