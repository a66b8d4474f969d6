// Stand-in for the Android permission bridge (PermissionPlugin): a device whose storage permissions start not
// granted; RequestPermissions grants them (a user pressing Allow). Answers at once by SendMessage to the object named
// in InitActivity; "PERMISSION_GRANTED" means all asked for are granted.
using System.Collections.Generic;
using UnityEngine;

public static class PermissionPlugin
{
    public enum AndroidPermission { WRITE_EXTERNAL_STORAGE, READ_EXTERNAL_STORAGE }

    const string Granted = "PERMISSION_GRANTED", Denied = "PERMISSION_DENIED";
    static string receiver;

    static HashSet<AndroidPermission> GrantedSet { get { return NativeBridge.State<HashSet<AndroidPermission>>(); } }

    public static void InitActivity(string objectName)
    {
        receiver = objectName;
    }

    public static void TestMethod(string message)
    {
        NativeBridge.Send(receiver, "TestM", message);
    }

    public static void CheckPermissions(AndroidPermission[] permissions)
    {
        bool all = true;
        foreach (AndroidPermission p in permissions) all &= GrantedSet.Contains(p);
        NativeBridge.Send(receiver, "CheckSelfPermissionsResult", all ? Granted : Denied);
    }

    public static void RequestPermissions(AndroidPermission[] permissions)
    {
        foreach (AndroidPermission p in permissions)
        {
            GrantedSet.Add(p);
            Debug.Log("Permission granted: " + p);
        }
        NativeBridge.Send(receiver, "RequestPermissionsResult", Granted);
    }
}
