/*
 * Each time sw is set, doubles the rigidbody's velocity once and then clears sw.
 */
using UnityEngine;

public class VelocityBoost : MonoBehaviour {

    public bool sw;

	void Update ()
    {
        if (sw)
        {
            sw = false;
            rigidbody.velocity *= 2;
        }
	}
}
