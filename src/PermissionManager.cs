/*
 * Singleton that passes permission checks and requests to PermissionPlugin and turns the string
 * replies into bool callbacks. Awake keeps the first instance, destroys any later duplicate
 * GameObject, and gives the plugin this object's name. CheckSelfPermissionsResult and
 * RequestPermissionsResult map a reply to a bool and call the matching DCAction. In the Windows
 * editor the plugin is bypassed: a check reports false at once, and a request reports true one
 * frame later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PermissionManager : MonoBehaviour
{
    private const string PERMISSION_GRANTED = "PERMISSION_GRANTED";

    public static PermissionManager Instance;

    public DCAction<bool> OnCheckPermissions;
    public DCAction<bool> OnRequestPermissions;

    void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }


        Instance = this;

        PermissionPlugin.InitActivity(gameObject.name);
    }

    public void SendTestMessage(string msg)
    {
        PermissionPlugin.TestMethod(msg);
    }

    public void CheckPermissions(PermissionPlugin.AndroidPermission[] permission)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            OnCheckPermissions.doAction(false);
            return;
        }

        PermissionPlugin.CheckPermissions(permission);
    }

    public void RequestPermissions(PermissionPlugin.AndroidPermission[] permission)
    {
        StartCoroutine(RequestPermission(permission));
    }

    IEnumerator RequestPermission(PermissionPlugin.AndroidPermission[] permission)
    {
        // Waits one frame first, so even the editor shortcut calls back on the next frame rather
        // than inside the caller's RequestPermissions call.
        yield return null;

        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            OnRequestPermissions.doAction(true);
            yield break;
        }

        PermissionPlugin.RequestPermissions(permission);
    }

    void TestM(string msg)
    {
        Debug.Log(msg + "_by Unity");
    }

    void CheckSelfPermissionsResult(string msg)
    {
        Debug.Log("CheckSelfPermissionResult : " + msg);

        // Only the exact text PERMISSION_GRANTED counts as granted; any other reply, including an
        // empty one, gives false.
        bool result = (msg == PERMISSION_GRANTED) ? true : false;

        OnCheckPermissions.doAction(result);
    }

    void RequestPermissionsResult(string msg)
    {
        Debug.Log("RequestPermissionsResult : " + msg);

        bool result = (msg == PERMISSION_GRANTED) ? true : false;

        OnRequestPermissions.doAction(result);
    }
}
