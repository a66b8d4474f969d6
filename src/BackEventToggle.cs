/*
 * On a back event, asks GameObjectProvider to start up the object named toggleObjectName, and does
 * nothing when the name is empty.
 */
using UnityEngine;

public class BackEventToggle : MonoBehaviour {

    public string toggleObjectName;

    private void BackEvent()
    {
        if (!string.IsNullOrEmpty(toggleObjectName))
        {
            GameObjectProvider.Instance.StartupObject(toggleObjectName);
        }
    }
}
