// Stand-in for LeanTween (the tweening library, global namespace): tweens of position, local
// position, z, rotation, scale, a plain float value, a cubic bezier path and a delayed one-shot
// sound. They run once per frame on the stand-in engine's Host.Tick with Time.deltaTime, with
// eases, delay, loops and ping-pong, and stop when their object is destroyed or they are cancelled.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
    linear,
    easeInQuad,
    easeOutQuad,
    easeInOutSine
}

public static class LeanTween
{
    static readonly List<LTDescr> running = new List<LTDescr>();
    static int maxTweens = 400;
    static bool hooked;

    static LeanTween()
    {
        Host.ResetHooks += OnReset;
    }

    /// <summary>Sets how many tweens may run at once (the default is 400).</summary>
    public static void init(int maxSimultaneousTweens)
    {
        maxTweens = Math.Max(1, maxSimultaneousTweens);
    }

    /// <summary>Stops every tween of the object without calling their onComplete.</summary>
    public static void cancel(GameObject gameObject)
    {
        if (ReferenceEquals(gameObject, null)) return;
        foreach (LTDescr d in running.ToArray())
            if (ReferenceEquals(d.target, gameObject)) Remove(d);
    }

    /// <summary>Whether the object has a tween running or waiting for its delay.</summary>
    public static bool isTweening(GameObject gameObject)
    {
        if (gameObject == null) return false;
        foreach (LTDescr d in running)
            if (!d.dead && ReferenceEquals(d.target, gameObject)) return true;
        return false;
    }

    /// <summary>Moves the object's world position to a point.</summary>
    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        return Add(new LTDescr(LTDescr.Kind.Move, gameObject, time) { to = to });
    }

    /// <summary>Moves the object along a bezier path given as points (start, control, control, end per group of four).</summary>
    public static LTDescr move(GameObject gameObject, Vector3[] path, float time)
    {
        return move(gameObject, new LTBezierPath(path), time);
    }

    /// <summary>Moves the object along a bezier path.</summary>
    public static LTDescr move(GameObject gameObject, LTBezierPath path, float time)
    {
        return Add(new LTDescr(LTDescr.Kind.Path, gameObject, time) { path = path });
    }

    /// <summary>Moves the object's local position to a point.</summary>
    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        return Add(new LTDescr(LTDescr.Kind.MoveLocal, gameObject, time) { to = to });
    }

    /// <summary>Moves the object's world z to a value.</summary>
    public static LTDescr moveZ(GameObject gameObject, float to, float time)
    {
        return Add(new LTDescr(LTDescr.Kind.MoveZ, gameObject, time) { toValue = to });
    }

    /// <summary>Turns the object to the given euler angles (world rotation).</summary>
    public static LTDescr rotate(GameObject gameObject, Vector3 to, float time)
    {
        return Add(new LTDescr(LTDescr.Kind.Rotate, gameObject, time) { to = to });
    }

    /// <summary>Scales the object's local scale to a value.</summary>
    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        return Add(new LTDescr(LTDescr.Kind.Scale, gameObject, time) { to = to });
    }

    /// <summary>Tweens a number from one value to another; setOnUpdate receives it each frame.</summary>
    public static LTDescr value(float from, float to, float time)
    {
        return Add(new LTDescr(LTDescr.Kind.Value, null, time) { fromValue = from, toValue = to });
    }

    /// <summary>Plays a clip once at a position (after the tween's delay, if one is set) from a temporary object.</summary>
    public static LTDescr delayedSound(AudioClip audio, Vector3 pos, float volume)
    {
        return Add(new LTDescr(LTDescr.Kind.Sound, null, 0f) { clip = audio, to = pos, toValue = volume });
    }

    static LTDescr Add(LTDescr d)
    {
        if (!hooked)
        {
            Host.Tick += Update;
            hooked = true;
        }
        if (running.Count >= maxTweens)
        {
            Debug.LogError("LeanTween: no room for another tween (" + maxTweens + " are running); raise it with LeanTween.init");
            d.dead = true;
            return d;
        }
        running.Add(d);
        return d;
    }

    static void Remove(LTDescr d)
    {
        d.dead = true;
        running.Remove(d);
    }

    static void Update()
    {
        foreach (LTDescr d in running.ToArray())
        {
            if (d.dead || d.createdFrame == Time.frameCount) continue;
            if (d.hasTarget && d.target == null) { Remove(d); continue; }
            bool finished;
            try { finished = d.Step(Time.deltaTime); }
            catch (Exception e)
            {
                Debug.LogException(e);
                Remove(d);
                continue;
            }
            if (finished && !d.dead)
            {
                Remove(d);
                if (d.onComplete != null)
                {
                    try { d.onComplete(); }
                    catch (Exception e) { Debug.LogException(e); }
                }
            }
        }
    }

    static void OnReset()
    {
        foreach (LTDescr d in running) d.dead = true;
        running.Clear();
        hooked = false;
    }
}

/// <summary>One tween; its setters return it so that calls chain.</summary>
public class LTDescr
{
    internal enum Kind { Move, MoveLocal, MoveZ, Rotate, Scale, Value, Path, Sound }

    const float Epsilon = 1e-5f;

    internal readonly Kind kind;
    internal readonly GameObject target;
    internal readonly bool hasTarget;
    internal readonly int createdFrame;
    internal readonly float time;
    internal Vector3 to;
    internal float fromValue, toValue;
    internal LTBezierPath path;
    internal AudioClip clip;
    internal Action onComplete;
    internal Action<float> onUpdate;
    internal bool dead;

    /// <summary>Seconds to wait before the tween starts; may be set after the tween is made.</summary>
    public float delay;

    LeanTweenType ease = LeanTweenType.linear;
    int loopCount;
    bool pingPong;
    bool started;
    float waited, passed;
    int legsDone;
    bool backward;
    Vector3 fromVector;
    Quaternion fromRotation;

    internal LTDescr(Kind kind, GameObject target, float time)
    {
        this.kind = kind;
        this.target = target;
        hasTarget = !ReferenceEquals(target, null);
        this.time = Math.Max(0f, time);
        createdFrame = Time.frameCount;
    }

    public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }

    /// <summary>How many times the tween plays (with ping-pong: how many legs, there and back counting as two); -1 repeats for ever.</summary>
    public LTDescr setLoopCount(int loopCount) { this.loopCount = loopCount; return this; }

    /// <summary>Plays the tween forward then backward; without a loop count it goes on for ever.</summary>
    public LTDescr setLoopPingPong()
    {
        pingPong = true;
        if (loopCount == 0) loopCount = -1;
        return this;
    }

    /// <summary>Called each frame with the current value (value tweens) or the eased progress (others).</summary>
    public LTDescr setOnUpdate(Action<float> onUpdate) { this.onUpdate = onUpdate; return this; }

    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }

    /// <summary>Advances the tween by dt seconds; true when it has ended.</summary>
    internal bool Step(float dt)
    {
        if (!started)
        {
            waited += dt;
            if (waited < delay - Epsilon) return false;
            dt = Math.Max(0f, waited - delay);
            started = true;
            Begin();
            if (dead) return false;
        }
        if (time <= 0f)
        {
            Apply(backward ? 0f : 1f);
            return true;
        }
        passed += dt;
        while (passed >= time - Epsilon)
        {
            passed = Math.Max(0f, passed - time);
            legsDone++;
            bool more = loopCount < 0 || legsDone < Math.Max(1, loopCount);
            if (!more)
            {
                Apply(backward ? 0f : 1f);
                return true;
            }
            if (pingPong) backward = !backward;
        }
        float ratio = passed / time;
        Apply(backward ? 1f - ratio : ratio);
        return false;
    }

    void Begin()
    {
        Transform t = hasTarget ? target.transform : null;
        switch (kind)
        {
            case Kind.Move: fromVector = t.position; break;
            case Kind.MoveLocal: fromVector = t.localPosition; break;
            case Kind.MoveZ: fromValue = t.position.z; break;
            case Kind.Scale: fromVector = t.localScale; break;
            case Kind.Rotate: fromRotation = t.rotation; break;
            case Kind.Sound: PlaySound(); break;
        }
    }

    void PlaySound()
    {
        if (clip == null) return;
        var go = new GameObject("LeanTween delayedSound", typeof(AudioSource));
        go.transform.position = to;
        go.GetComponent<AudioSource>().PlayOneShot(clip, toValue);
        UnityEngine.Object.Destroy(go, Math.Max(clip.length, 0f));
    }

    void Apply(float ratio)
    {
        float e = Ease(ease, ratio);
        Transform t = hasTarget ? target.transform : null;
        float reported = e;
        switch (kind)
        {
            case Kind.Move: t.position = Vector3.LerpUnclamped(fromVector, to, e); break;
            case Kind.MoveLocal: t.localPosition = Vector3.LerpUnclamped(fromVector, to, e); break;
            case Kind.MoveZ:
                Vector3 p = t.position;
                p.z = fromValue + (toValue - fromValue) * e;
                t.position = p;
                break;
            case Kind.Scale: t.localScale = Vector3.LerpUnclamped(fromVector, to, e); break;
            case Kind.Rotate: t.rotation = Quaternion.SlerpUnclamped(fromRotation, Quaternion.Euler(to), e); break;
            case Kind.Path: t.position = path.Point(e); break;
            case Kind.Value: reported = fromValue + (toValue - fromValue) * e; break;
            case Kind.Sound: return;
        }
        if (onUpdate != null) onUpdate(reported);
    }

    static float Ease(LeanTweenType type, float t)
    {
        switch (type)
        {
            case LeanTweenType.easeInQuad: return t * t;
            case LeanTweenType.easeOutQuad: return t * (2f - t);
            case LeanTweenType.easeInOutSine: return (1f - (float)Math.Cos(Math.PI * t)) / 2f;
            default: return t;
        }
    }
}

/// <summary>A path of cubic bezier curves: its points in groups of four (start, control, control, end).</summary>
public class LTBezierPath
{
    public Vector3[] pts;

    float[] lengths;
    float total;

    public LTBezierPath(Vector3[] pts)
    {
        this.pts = pts ?? new Vector3[0];
        if (this.pts.Length < 4 || this.pts.Length % 4 != 0)
            Debug.LogError("LTBezierPath: the points must come in groups of four (start, control, control, end), got " + this.pts.Length);
    }

    int Segments { get { return pts.Length / 4; } }

    static Vector3 Cubic(Vector3 a, Vector3 b, Vector3 c, Vector3 d, float t)
    {
        float u = 1f - t;
        return a * (u * u * u) + b * (3f * u * u * t) + c * (3f * u * t * t) + d * (t * t * t);
    }

    void Measure()
    {
        lengths = new float[Segments];
        total = 0f;
        for (int s = 0; s < Segments; s++)
        {
            Vector3 prev = pts[s * 4];
            float len = 0f;
            for (int i = 1; i <= 16; i++)
            {
                Vector3 q = Cubic(pts[s * 4], pts[s * 4 + 1], pts[s * 4 + 2], pts[s * 4 + 3], i / 16f);
                len += Vector3.Distance(prev, q);
                prev = q;
            }
            lengths[s] = len;
            total += len;
        }
    }

    /// <summary>The point at a ratio (0 start, 1 end) of the path, the curves sharing it by their length.</summary>
    internal Vector3 Point(float ratio)
    {
        if (Segments == 0) return pts.Length > 0 ? pts[0] : Vector3.zero;
        if (lengths == null || lengths.Length != Segments) Measure();
        int seg = 0;
        float local = ratio;
        if (total > 0f)
        {
            float distance = ratio * total;
            while (seg < Segments - 1 && distance > lengths[seg]) { distance -= lengths[seg]; seg++; }
            local = lengths[seg] > 0f ? distance / lengths[seg] : 1f;
        }
        else
        {
            float scaled = ratio * Segments;
            seg = Math.Min(Segments - 1, Math.Max(0, (int)Math.Floor(scaled)));
            local = scaled - seg;
        }
        int i = seg * 4;
        return Cubic(pts[i], pts[i + 1], pts[i + 2], pts[i + 3], local);
    }
}
