/*
 * Marks the puck with the paddle that last hit it. On a collision with a Player-tagged object that
 * has a PaddleIdentifier, that paddle's playerNum is stored.
 */
using UnityEngine;

/// <summary>
/// 在冰球上做标记的，用于记录是哪个球拍击中的物体
/// </summary>
public class PuckIdentifier : MonoBehaviour
{
    [HideInNormalInspector]
    public int lastHitPaddleId;

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Player"){
            PaddleIdentifier pdl = col.gameObject.GetComponent<PaddleIdentifier>();
            if (pdl != null){
                lastHitPaddleId = pdl.playerNum;
            }
        }
    }
}
