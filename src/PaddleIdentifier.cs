using UnityEngine;

/// <summary>
/// 给球拍用来区分是哪个球拍
/// </summary>
public class PaddleIdentifier : MonoBehaviour
{
    /// <summary>
    /// Copied onto a puck by PuckIdentifier when the puck hits this paddle.
    /// </summary>
    public int playerNum;
}
