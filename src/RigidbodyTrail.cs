/*
 * On each physics step, moves this rigidbody a speed × deltaTime share of the way toward target.
 * With speed 20 and a 0.02 step, that share is 0.4.
 */
using UnityEngine;

public class RigidbodyTrail : MonoBehaviour
{
    public Rigidbody target;
    public float speed = 20f;

    private Transform myTrans;
    private Rigidbody rb;

    void Awake ()
    {
        myTrans = transform;
        rb = rigidbody;
    }

    void FixedUpdate ()
    {
        rb.MovePosition(Vector3.Lerp(rb.position, target.position, speed * Time.deltaTime));
    }
}
