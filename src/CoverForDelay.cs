/*
 * A cover panel that carries a message: Init sets its text, and the static DestroyCover destroys
 * the game object of each CoverForDelay in the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoverForDelay : MonoBehaviour
{
    public Text msgText;

    public void Init( string message )
    {
        msgText.text = message;
    }

    public static void DestroyCover()
    {
        // Only active covers are returned by FindObjectsOfType, so inactive ones are left alone.
        CoverForDelay[] covers = FindObjectsOfType<CoverForDelay>();
        if (covers != null)
        {
            for (int i = 0; i < covers.Length; ++i)
            {
                Destroy(covers[i].gameObject);
            }
        }
    }
}
