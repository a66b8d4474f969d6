// Stand-in for iTween: MoveTo adds (or reuses) an iTween component on the target that moves it on the engine's frames
// toward the given x/y/z (local when isLocal) at `speed` units per second, eased, then sends `oncomplete` to
// `onCompleteTarget` (the target itself by default). Stop cancels without completing.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeInQuad, easeOutQuad, easeInOutQuad, linear }

    bool running, isLocal;
    Vector3 from, to;
    float duration, elapsed;
    EaseType ease;
    GameObject completeTarget;
    string completeMethod;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
        iTween tween = target.GetComponent<iTween>();
        if (tween == null) tween = target.AddComponent<iTween>();

        tween.isLocal = args.ContainsKey("isLocal") && (bool)args["isLocal"];
        tween.from = tween.isLocal ? target.transform.localPosition : target.transform.position;
        tween.to = tween.from;
        if (args.ContainsKey("x")) tween.to.x = Convert.ToSingle(args["x"]);
        if (args.ContainsKey("y")) tween.to.y = Convert.ToSingle(args["y"]);
        if (args.ContainsKey("z")) tween.to.z = Convert.ToSingle(args["z"]);
        float speed = args.ContainsKey("speed") ? Convert.ToSingle(args["speed"]) : 0f;
        float distance = Vector3.Distance(tween.from, tween.to);
        tween.duration = speed > 0f ? distance / speed : 1f;
        tween.elapsed = 0f;
        tween.ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutQuad;
        tween.completeTarget = args.ContainsKey("onCompleteTarget") ? (GameObject)args["onCompleteTarget"] : target;
        tween.completeMethod = args.ContainsKey("oncomplete") ? (string)args["oncomplete"] : null;
        tween.running = true;
    }

    public static void Stop(GameObject target)
    {
        iTween tween = target.GetComponent<iTween>();
        // Here Stop only halts the one reused component, which stays on the target; iTween's Stop
        // removes the target's iTween components.
        if (tween != null) tween.running = false;
    }

    void Update()
    {
        if (!running) return;
        elapsed += Time.deltaTime;
        float t = duration <= 0f ? 1f : Math.Min(elapsed / duration, 1f);
        Vector3 position = Vector3.Lerp(from, to, Ease(t));
        if (isLocal) transform.localPosition = position;
        else transform.position = position;
        if (t < 1f) return;

        running = false;
        if (completeTarget != null && !string.IsNullOrEmpty(completeMethod))
            completeTarget.SendMessage(completeMethod, SendMessageOptions.DontRequireReceiver);
    }

    float Ease(float t)
    {
        switch (ease)
        {
            case EaseType.easeInQuad: return t * t;
            case EaseType.easeOutQuad: return t * (2f - t);
            case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
            default: return t;
        }
    }
}
