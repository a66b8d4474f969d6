/*
 * Moves this rigidbody back and forth along X between the objects tagged leftAnchor and
 * rightAnchor at speed units per second, and turns around 3 units inside each anchor. When
 * animSide is true it moves right.
 */
using UnityEngine;

public class LineBlockMoveAnim : MonoBehaviour {

    public bool animSide;
    public float speed = 20f;
    
    private Transform leftAnchor, rightAnchor;
    private Rigidbody rb;

    void Awake ()
    {
        rb = rigidbody;
    }
	
    void OnEnable ()
    {
        // The anchors are looked up again on each enable.
        leftAnchor = GameObject.FindGameObjectWithTag("leftAnchor").transform;
        rightAnchor = GameObject.FindGameObjectWithTag("rightAnchor").transform;
    }

    void Update ()
    {
        if (animSide)
        {
            // On the frame the limit is passed, only the direction flips; movement starts again on
            // the next frame.
            if (rb.position.x > rightAnchor.position.x -3)
            {
                animSide = false;
            }
            else rb.MovePosition(rb.position + Vector3.right * Time.deltaTime * speed);
        }
        else
        {
            if (rb.position.x < leftAnchor.position.x + 3)
            {
                animSide = true;
            }
            else rb.MovePosition(rb.position - Vector3.right * Time.deltaTime * speed);
        }
    }
}
