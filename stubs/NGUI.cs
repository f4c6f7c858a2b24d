// Stand-in for NGUI's tweens: UITweener (styles Once, Loop and PingPong; duration, delay, finish
// callbacks) and TweenScale, TweenPosition (local) and TweenRotation (Euler angles), each from `from`
// to `to`. They run while enabled, on real (unscaled) time as NGUI does by default.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public Style style = Style.Once;
    public float duration = 1f;
    public float delay;
    readonly List<Action> onFinished = new List<Action>();
    bool startTimeSet;
    float startTime, factor, direction = 1;

    public void AddOnFinished(Action callback) => onFinished.Add(callback);

    public void ResetToBeginning()
    {
        startTimeSet = false;
        factor = direction > 0 ? 0 : 1;
        Sample(factor);
    }

    public void PlayForward()
    {
        direction = 1;
        enabled = true;
    }

    void Update()
    {
        float now = Time.realtimeSinceStartup;
        if (!startTimeSet) { startTimeSet = true; startTime = now + delay; }
        if (now < startTime) return;
        // NGUI's UITweener also shapes the factor with an animation curve and an easing method.
        // This stub has neither, so every tween here moves at a constant rate.
        factor += (duration > 0 ? Time.unscaledDeltaTime / duration : 1) * direction;
        if (style == Style.Loop && factor > 1) factor -= (float)Math.Floor(factor);
        else if (style == Style.PingPong && (factor > 1 || factor < 0))
        {
            factor = factor > 1 ? 2 - factor : -factor;
            direction = -direction;
        }
        if (style == Style.Once && (factor >= 1 || factor <= 0))
        {
            factor = Mathf.Clamp01(factor);
            Sample(factor);
            enabled = false;
            foreach (Action a in onFinished.ToArray()) a();
            return;
        }
        Sample(factor);
    }

    protected abstract void Sample(float f);
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void Sample(float f) => transform.localScale = Vector3.LerpUnclamped(from, to, f);
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float f) => transform.localPosition = Vector3.LerpUnclamped(from, to, f);
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float f) => transform.localRotation = Quaternion.Euler(Vector3.LerpUnclamped(from, to, f));
}
