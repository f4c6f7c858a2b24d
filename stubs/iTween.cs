// Stand-in for iTween: MoveTo, ScaleTo and RotateTo tween a GameObject's transform over frames, as a
// component on the target (so they pause while it is inactive); Stop ends them. Keys used: position,
// scale, rotation, time, islocal, easetype, looptype ("loop" restarts from the start), oncomplete
// (SendMessage to the target at the end) and ignoreTimeScale. A new tween of the same kind replaces
// the running one, and every tween ends exactly on its target. The eases are plain curves of its own.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInBack, easeOutBack, easeInQuint, easeOutQuint, easeOutBounce, easeOutExpo }

    string kind, onComplete;
    Vector3 from, to;
    float length, elapsed;
    bool local, loop, unscaled;
    EaseType ease = EaseType.easeOutExpo;

    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable(StringComparer.OrdinalIgnoreCase);
        // An odd argument count silently drops the last key here, unlike iTween, which logs an
        // error and returns null.
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, "position", args);
    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, "scale", args);
    public static void RotateTo(GameObject target, Hashtable args) => Launch(target, "rotation", args);

    public static void Stop(GameObject target)
    {
        if (!target) return;
        foreach (iTween t in target.GetComponentsOf<iTween>()) Engine.RemoveNow(t);
    }

    static void Launch(GameObject target, string kind, Hashtable args)
    {
        if (!target) return;
        foreach (iTween old in target.GetComponentsOf<iTween>().Where(t => t.kind == kind)) Engine.RemoveNow(old);
        iTween tw = target.AddComponent<iTween>();
        tw.kind = kind;
        tw.local = kind == "scale" || args["islocal"] is bool l && l;
        tw.length = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        // Only "loop" repeats; "pingPong" is treated as no loop here, unlike iTween, which plays
        // it forward and back.
        tw.loop = string.Equals(args["looptype"]?.ToString(), "loop", StringComparison.OrdinalIgnoreCase);
        tw.unscaled = args["ignoreTimeScale"] is bool u && u;
        tw.onComplete = args["oncomplete"] as string;
        object e = args["easetype"];
        if (e is EaseType et) tw.ease = et;
        else if (e != null) tw.ease = (EaseType)Enum.Parse(typeof(EaseType), e.ToString(), true);
        tw.to = (Vector3)args[kind];
        tw.from = tw.Read();
        if (kind == "rotation")
            tw.to = new Vector3(tw.from.x + Turn(tw.to.x - tw.from.x), tw.from.y + Turn(tw.to.y - tw.from.y), tw.from.z + Turn(tw.to.z - tw.from.z));
    }

    static float Turn(float d) { d %= 360f; return d > 180f ? d - 360f : d < -180f ? d + 360f : d; }

    Vector3 Read()
    {
        Transform t = transform;
        if (kind == "scale") return t.localScale;
        if (kind == "rotation") return (local ? t.localRotation : t.rotation).eulerAngles;
        return local ? t.localPosition : t.position;
    }

    void Write(Vector3 v)
    {
        Transform t = transform;
        if (kind == "scale") t.localScale = v;
        else if (kind == "rotation") { if (local) t.localRotation = Quaternion.Euler(v); else t.rotation = Quaternion.Euler(v); }
        else if (local) t.localPosition = v;
        else t.position = v;
    }

    void Update()
    {
        elapsed += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
        if (elapsed < length) { Write(Vector3.LerpUnclamped(from, to, Ease(ease, elapsed / length))); return; }
        Write(to);
        if (loop) { elapsed = 0; Write(from); return; }
        Engine.RemoveNow(this);
        if (onComplete != null) gameObject.SendMessage(onComplete);
    }

    static float Ease(EaseType e, float t)
    {
        const float s = 1.70158f;
        switch (e)
        {
            case EaseType.linear: return t;
            case EaseType.easeInBack: return t * t * ((s + 1) * t - s);
            case EaseType.easeOutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
            case EaseType.easeInQuint: return t * t * t * t * t;
            case EaseType.easeOutQuint: t -= 1; return t * t * t * t * t + 1;
            case EaseType.easeOutBounce:
                if (t < 1 / 2.75f) return 7.5625f * t * t;
                if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
            default: return 1 - (float)Math.Pow(2, -10 * t);
        }
    }
}
