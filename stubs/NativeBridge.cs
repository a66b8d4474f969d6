// Stand-in for the native (Java) side of the Android plugins: the device state the plugin stand-ins keep and
// UnitySendMessage, which delivers their answers on the engine's next frame. It lives on a kept GameObject, so a
// fresh engine (UnityHost.Reset) gives a fresh device.
using System;
using System.Collections.Generic;
using UnityEngine;

public sealed class NativeBridge : MonoBehaviour
{
    static NativeBridge current;
    readonly Dictionary<Type, object> states = new Dictionary<Type, object>();
    List<Action> queue = new List<Action>();

    static NativeBridge Current
    {
        get
        {
            if (current == null || current.gameObject == null)
            {
                GameObject go = new GameObject("NativeBridge");
                DontDestroyOnLoad(go);
                current = go.AddComponent<NativeBridge>();
            }
            return current;
        }
    }

    // The device-side state of one plugin (one per engine world).
    internal static T State<T>() where T : class, new()
    {
        Dictionary<Type, object> states = Current.states;
        object state;
        if (!states.TryGetValue(typeof(T), out state))
        {
            state = new T();
            states[typeof(T)] = state;
        }
        return (T)state;
    }

    // Runs the answer on the next frame, as a native callback would arrive.
    internal static void Later(Action answer)
    {
        Current.queue.Add(answer);
    }

    // UnitySendMessage: the named object's method gets the message (no argument when arg is null).
    internal static void Send(string objectName, string method, string arg)
    {
        foreach (GameObject go in FindObjectsOfType<GameObject>())
        {
            if (go.name != objectName) continue;
            if (arg == null) go.SendMessage(method, SendMessageOptions.DontRequireReceiver);
            else go.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
            return;
        }
        Debug.Log("NativeBridge: no object named " + objectName + " for " + method);
    }

    void Update()
    {
        List<Action> due = queue;
        queue = new List<Action>();
        foreach (Action answer in due) answer();
    }
}
