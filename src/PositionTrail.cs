/*
 * Makes this transform follow target smoothly. It starts on the target, and each frame it moves a
 * speed × deltaTime share of the remaining distance.
 */
using UnityEngine;

public class PositionTrail : MonoBehaviour
{
    public Transform target;
    public float speed = 1.0f;
  

    private Transform myTrans;
    private Vector3 oldPos;
    

    void Awake ()
    {
        myTrans = transform;
        myTrans.position = target.position;
        oldPos = target.position;
    }

    void Update ()
    {
        // At speed 1 and 60 fps, each step closes about 1.7% of the gap.
        oldPos = Vector3.Lerp(oldPos, target.position, Time.deltaTime * speed);
        myTrans.position = oldPos;
    }
}
