// Stand-in for the iTween asset: ValueTo/ScaleTo/MoveTo/RotateTo over simulated time.
// Keys are matched without case and ints taken as floats; onupdate/oncomplete are delivered by
// name, SendMessage-style (private methods included), to the target object's behaviours.
// A tween is a component of the object it moves, so it dies with it; loop and pingpong run on.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// Each launch adds a component to the target. That component captures its start values on its
/// first Update, then on every frame moves toward the end value by an eased fraction of elapsed
/// time over duration until the fraction reaches one.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInOutBack, easeInOutBounce }

    enum Kind { Value, Scale, Move, Rotate }

    Kind kind;
    Hashtable args;
    float duration;
    float elapsed;
    bool begun;
    bool reverse;
    Vector3 from;
    Vector3 to;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) { table[args[i]] = args[i + 1]; }
        return table;
    }

    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate); }

    static void Launch(GameObject target, Hashtable args, Kind kind)
    {
        Hashtable lower = new Hashtable();
        foreach (DictionaryEntry e in args) { lower[e.Key.ToString().ToLowerInvariant()] = e.Value; }
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = lower;
        // Keys such as delay, speed and oncompleteparams are never read here, though iTween
        // honours them.
        tween.duration = lower.ContainsKey("time") ? Convert.ToSingle(lower["time"]) : 1f;
    }

    float Float(string key, float fallback)
    {
        return args.ContainsKey(key) && args[key] != null ? Convert.ToSingle(args[key]) : fallback;
    }

    string LoopType()
    {
        return args.ContainsKey("looptype") ? args["looptype"].ToString().ToLowerInvariant() : "none";
    }

    void Begin()
    {
        begun = true;
        Transform t = transform;
        switch (kind)
        {
            case Kind.Value:
                from = new Vector3(Float("from", 0f), 0f, 0f);
                to = new Vector3(Float("to", 0f), 0f, 0f);
                break;
            case Kind.Scale:
                from = t.localScale;
                to = new Vector3(Float("x", from.x), Float("y", from.y), Float("z", from.z));
                break;
            case Kind.Move:
                // Moves in local space only; iTween's MoveTo works in world space unless islocal
                // is set.
                from = t.localPosition;
                to = new Vector3(Float("x", from.x), Float("y", from.y), Float("z", from.z));
                break;
            case Kind.Rotate:
                // Starts from the rotation quaternion's raw x, y and z components, not from Euler
                // angles in degrees as iTween does.
                from = new Vector3(t.rotation.x, t.rotation.y, t.rotation.z);
                to = new Vector3(Float("x", from.x), Float("y", from.y), Float("z", from.z));
                break;
        }
    }

    void Update()
    {
        if (!begun) { Begin(); }
        elapsed += Time.deltaTime;
        float t = duration <= 0f ? 1f : Math.Min(elapsed / duration, 1f);
        float e = Ease(reverse ? 1f - t : t);
        Vector3 v = new Vector3(from.x + (to.x - from.x) * e, from.y + (to.y - from.y) * e, from.z + (to.z - from.z) * e);
        switch (kind)
        {
            case Kind.Value:
                Send("onupdate", v.x);
                break;
            case Kind.Scale:
                transform.localScale = v;
                break;
            case Kind.Move:
                transform.localPosition = v;
                break;
            case Kind.Rotate:
                transform.rotation = Quaternion.Euler(v.x, v.y, v.z);
                break;
        }
        if (t < 1f) { return; }

        string loop = LoopType();
        if (loop == "loop" || loop == "pingpong")
        {
            elapsed = 0f;
            if (loop == "pingpong") { reverse = !reverse; }
            return;
        }
        Send("oncomplete");
        Destroy(this);
    }

    void Send(string key, params object[] values)
    {
        if (!args.ContainsKey(key) || args[key] == null) { return; }
        string method = args[key].ToString();
        GameObject target = args[key + "target"] as GameObject ?? gameObject;
        if (target == null) { return; }
        foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList())
        {
            EngineLoop.Call(b, method, values);
        }
    }

    float Ease(float t)
    {
        switch ((EaseType)(args.ContainsKey("easetype") ? args["easetype"] : EaseType.linear))
        {
            case EaseType.easeInOutBack:
                float s = 1.70158f * 1.525f;
                float u = t * 2f;
                if (u < 1f) { return 0.5f * (u * u * ((s + 1f) * u - s)); }
                u -= 2f;
                return 0.5f * (u * u * ((s + 1f) * u + s) + 2f);
            case EaseType.easeInOutBounce:
                return t < 0.5f ? (1f - Bounce(1f - t * 2f)) * 0.5f : Bounce(t * 2f - 1f) * 0.5f + 0.5f;
            default:
                return t;
        }
    }

    static float Bounce(float t)
    {
        if (t < 1f / 2.75f) { return 7.5625f * t * t; }
        if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
        if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
        t -= 2.625f / 2.75f;
        return 7.5625f * t * t + 0.984375f;
    }
}
