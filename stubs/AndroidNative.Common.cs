// Stand-in for Stan's Android Native plugin, common part: SA_Singleton (one instance per device, see NativeBridge),
// AndroidMessage (the native message box, printed) and PreviewScreenUtil (an object's rectangle on the screen).
using UnityEngine;

public class SA_Singleton<T> where T : class, new()
{
    public static T instance { get { return NativeBridge.State<T>(); } }
}

public class AndroidMessage
{
    public string title;
    public string message;

    // The last message box opened.
    public static AndroidMessage Last;

    public static AndroidMessage Create(string title, string message)
    {
        Debug.Log("AndroidMessage: " + title + " - " + message);
        Last = new AndroidMessage { title = title, message = message };
        return Last;
    }
}

public static class PreviewScreenUtil
{
    // The object's rectangle (lossyScale x/y around its position, as a unit quad) in screen pixels through
    // Camera.main; the screen axes in world units come from the camera's ScreenToWorldPoint.
    public static Rect getObjectBounds(GameObject go)
    {
        Vector3 position = go.transform.position;
        Vector3 scale = go.transform.lossyScale;
        Camera cam = Camera.main;
        if (cam == null) return new Rect(position.x - scale.x / 2f, position.y - scale.y / 2f, scale.x, scale.y);

        Vector3 origin = cam.ScreenToWorldPoint(new Vector3(0f, 0f, 10f));
        Vector3 right = cam.ScreenToWorldPoint(new Vector3(1f, 0f, 10f)) - origin;
        Vector3 up = cam.ScreenToWorldPoint(new Vector3(0f, 1f, 10f)) - origin;
        Vector3 d = position - origin;
        float x = Dot(d, right) / Dot(right, right);
        float y = Dot(d, up) / Dot(up, up);
        float width = scale.x / right.magnitude;
        float height = scale.y / up.magnitude;
        return new Rect(x - width / 2f, y - height / 2f, width, height);
    }

    static float Dot(Vector3 a, Vector3 b)
    {
        return a.x * b.x + a.y * b.y + a.z * b.z;
    }
}
