using UnityEngine;
using UnityEngine.UI;

public class CoverForDelay : MonoBehaviour
{
    public Text msgText;

    public void Init( string message )
    {
        msgText.text = message;
    }

    /// <summary>
    /// Destroys every CoverForDelay in the scene; with none found, nothing happens.
    /// </summary>
    public static void DestroyCover()
    {
        CoverForDelay[] instance = FindObjectsOfType<CoverForDelay>();
        if (instance != null)
        {
            for (int i = 0; i < instance.Length; ++i)
            {
                Destroy(instance[i].gameObject);
            }
        }
    }
}
