// Stand-in for NGUI's UITweener and tweens (a replacement that really moves the values, not the real NGUI).
using System;
using System.Collections.Generic;
using UnityEngine;

// After the delay, moves tweenFactor over duration (forward or reverse), applies the eased value, and at the
// end disables itself and calls onFinished, as NGUI's UITweener (style Once).
public abstract class UITweener : MonoBehaviour
{
    /// <summary>
    /// Unlike NGUI's UITweener, there are no BounceIn or BounceOut methods and no animationCurve
    /// applied after the easing.
    /// </summary>
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
    public Method method = Method.Linear;
    public float delay = 0f;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    float factor, startTime;
    bool started, forward = true;

    public float tweenFactor { get => factor; set => factor = Mathf.Clamp01(value); }

    void Update()
    {
        // Runs on scaled Time.deltaTime and Time.time, so a zero time scale stalls the tween;
        // NGUI's tweens ignore the time scale by default.
        float delta = Time.deltaTime;
        if (!started) { started = true; startTime = Time.time + delay; delta = 0f; }
        if (Time.time < startTime) return;
        float step = duration > 0f ? delta / duration : 1f;
        factor = Mathf.Clamp01(factor + (forward ? step : -step));
        Sample(factor);
        if (forward ? factor >= 1f : factor <= 0f)
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }

    void Sample(float f)
    {
        float pi = (float)Math.PI;
        if (method == Method.EaseIn) f = 1f - (float)Math.Sin(0.5f * pi * (1f - f));
        else if (method == Method.EaseOut) f = (float)Math.Sin(0.5f * pi * f);
        else if (method == Method.EaseInOut) f -= (float)Math.Sin(f * 2f * pi) / (2f * pi);
        OnUpdate(f);
    }

    protected abstract void OnUpdate(float factor);

    public void PlayForward() => Play(true);
    public void PlayReverse() => Play(false);

    void Play(bool forward)
    {
        this.forward = forward;
        enabled = true;
        Update();
    }

    public void ResetToBeginning()
    {
        started = false;
        factor = forward ? 0f : 1f;
        Sample(factor);
    }

    public void AddOnFinished(EventDelegate del) => onFinished.Add(del);

    // NGUI's UITweener.Begin: adds or reuses the tween on go and restarts it forward.
    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        // Unlike NGUI's Begin, which clears onFinished, a reused tween keeps the delegates added
        // before and runs them again when it ends.
        T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
        tween.started = false;
        tween.duration = duration;
        tween.factor = 0f;
        tween.forward = true;
        tween.enabled = true;
        return tween;
    }

    // A zero duration applies the end value at once.
    protected static T Started<T>(T tween) where T : UITweener
    {
        if (tween.duration <= 0f) { tween.Sample(1f); tween.enabled = false; }
        return tween;
    }

    protected static Vector3 Lerp(Vector3 a, Vector3 b, float f) => a * (1f - f) + b * f;
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float f) => transform.localPosition = Lerp(from, to, f);

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        var tween = Begin<TweenPosition>(go, duration);
        tween.from = go.transform.localPosition;
        tween.to = pos;
        return Started(tween);
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;

    protected override void OnUpdate(float f)
    {
        var rect = GetComponent<UIRect>();
        if (rect != null) rect.alpha = Mathf.Lerp(from, to, f);
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        var tween = Begin<TweenAlpha>(go, duration);
        var rect = go.GetComponent<UIRect>();
        tween.from = rect != null ? rect.alpha : 1f;
        tween.to = alpha;
        return Started(tween);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void OnUpdate(float f) => transform.localScale = Lerp(from, to, f);

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        var tween = Begin<TweenScale>(go, duration);
        tween.from = go.transform.localScale;
        tween.to = scale;
        return Started(tween);
    }
}

// Lerps the euler angles of localRotation.
public class TweenRotation : UITweener
{
    public Quaternion from = Quaternion.identity, to = Quaternion.identity;
    protected override void OnUpdate(float f) => transform.localRotation = Quaternion.Euler(Lerp(from.eulerAngles, to.eulerAngles, f));

    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        var tween = Begin<TweenRotation>(go, duration);
        tween.from = go.transform.localRotation;
        tween.to = rot;
        return Started(tween);
    }
}

public class TweenColor : UITweener
{
    public Color from = Color.white, to = Color.white;

    protected override void OnUpdate(float f)
    {
        var widget = GetComponent<UIWidget>();
        if (widget != null)
            widget.color = new Color(Mathf.Lerp(from.r, to.r, f), Mathf.Lerp(from.g, to.g, f), Mathf.Lerp(from.b, to.b, f), Mathf.Lerp(from.a, to.a, f));
    }

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        var tween = Begin<TweenColor>(go, duration);
        var widget = go.GetComponent<UIWidget>();
        tween.from = widget != null ? widget.color : Color.white;
        tween.to = color;
        return Started(tween);
    }
}

// Moves position, rotation and scale from `from` (or where the object was when it started) to `to`.
public class TweenTransform : UITweener
{
    public Transform from, to;
    [NonSerialized] bool captured;
    Vector3 startPos, startScale;
    Quaternion startRot;

    protected override void OnUpdate(float f)
    {
        if (to == null) return;
        if (!captured) { captured = true; startPos = transform.position; startRot = transform.rotation; startScale = transform.localScale; }
        transform.position = Lerp(from != null ? from.position : startPos, to.position, f);
        // Lerping euler angles can turn the long way round, for example 350 to 10 degrees passes
        // through 180; NGUI's TweenTransform slerps the rotations instead.
        transform.rotation = Quaternion.Euler(Lerp((from != null ? from.rotation : startRot).eulerAngles, to.rotation.eulerAngles, f));
        transform.localScale = Lerp(from != null ? from.localScale : startScale, to.localScale, f);
    }

    public static TweenTransform Begin(GameObject go, float duration, Transform to) => Begin(go, duration, null, to);

    public static TweenTransform Begin(GameObject go, float duration, Transform from, Transform to)
    {
        var tween = Begin<TweenTransform>(go, duration);
        tween.from = from;
        tween.to = to;
        tween.captured = false;
        return Started(tween);
    }
}
