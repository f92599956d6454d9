using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Tween engine every screen uses. Each call adds a GUITween to the target, which animates its
/// scale, position or rotation over "time" seconds after "delay", so GetComponent finds a running
/// tween and Destroy stops it. Several may run on one object.
/// Keys: "scale", "position", "x"/"y"/"z", "time", "delay", "islocal", "easetype", "looptype",
/// "oncomplete", "oncompletetarget", "oncompleteparams", "ignoretimescale".
/// </summary>
public class GUITween : MonoBehaviour
{
    public enum EaseType { linear, spring, easeInBack }

    public enum LoopType { none, pingPong }

    enum Kind { Scale, Move, Rotate }

    Kind kind;
    Hashtable args;
    bool isFrom, isBy;
    bool isLocal;
    bool hasStart;
    Vector3 from, to;
    float time = 1f, delay, elapsed;
    EaseType easeType = EaseType.linear;
    LoopType loopType = LoopType.none;
    bool ignoreTimeScale;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, false, false); }

    /// <summary>Puts the given scale on at once and tweens back to the scale the object had.</summary>
    public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, true, false); }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, false, false); }

    public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, true, false); }

    /// <summary>Angles in degrees.</summary>
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, false, false); }

    /// <summary>Whole turns: 1 is 360 degrees.</summary>
    public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, false, true); }

    static void Launch(GameObject target, Hashtable args, Kind kind, bool isFrom, bool isBy)
    {
        GUITween tween = target.AddComponent<GUITween>();
        tween.kind = kind;
        tween.args = args;
        tween.isFrom = isFrom;
        tween.isBy = isBy;
        tween.isLocal = args.Contains("islocal") && (bool)args["islocal"];
        tween.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
        tween.ignoreTimeScale = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
        if (args.Contains("easetype")) tween.easeType = (EaseType)args["easetype"];
        if (args.Contains("looptype")) tween.loopType = (LoopType)args["looptype"];

        if (isFrom)
        {
            // The From forms show the given value at once and come back to the current one.
            tween.to = tween.Current();
            tween.from = tween.Target(tween.to);
            tween.Apply(tween.from);
            tween.hasStart = true;
        }
    }

    Vector3 Current()
    {
        switch (kind)
        {
            case Kind.Scale: return transform.localScale;
            case Kind.Move: return isLocal ? transform.localPosition : transform.position;
            default: return isLocal ? transform.localEulerAngles : transform.rotation.eulerAngles;
        }
    }

    void Apply(Vector3 value)
    {
        switch (kind)
        {
            case Kind.Scale: transform.localScale = value; break;
            case Kind.Move:
                if (isLocal) transform.localPosition = value; else transform.position = value;
                break;
            default:
                if (isLocal) transform.localEulerAngles = value; else transform.rotation = Quaternion.Euler(value.x, value.y, value.z);
                break;
        }
    }

    /// <summary>The value the keys ask for, starting from a given current value.</summary>
    Vector3 Target(Vector3 current)
    {
        string whole = kind == Kind.Scale ? "scale" : "position";
        if (kind != Kind.Rotate && args.Contains(whole)) return (Vector3)args[whole];
        float turn = isBy ? 360f : 1f;
        Vector3 value = isBy ? current : new Vector3();
        value.x = Axis("x", current.x, value.x, turn);
        value.y = Axis("y", current.y, value.y, turn);
        value.z = Axis("z", current.z, value.z, turn);
        return value;
    }

    float Axis(string key, float current, float start, float turn)
    {
        if (!args.Contains(key)) return current;
        float amount = Convert.ToSingle(args[key]);
        // RotateTo turns the shorter way round, as the engine's tweens do (0 to 332.8 is 27.2 back).
        if (kind == Kind.Rotate && !isBy) return current + ((amount - current) % 360f + 540f) % 360f - 180f;
        return isBy ? start + amount * turn : amount;
    }

    void Update()
    {
        float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (delay > 0)
        {
            delay -= dt;
            if (delay > 0) return;
            dt = -delay;
        }
        if (!hasStart)
        {
            from = Current();
            to = Target(from);
            hasStart = true;
        }

        elapsed += dt;
        if (elapsed < time)
        {
            Apply(Lerp(from, to, Ease(elapsed / time)));
            return;
        }

        if (loopType == LoopType.pingPong)
        {
            elapsed -= time;
            Vector3 turnBack = from;
            from = to;
            to = turnBack;
            Apply(Lerp(from, to, Ease(Math.Min(elapsed / time, 1f))));
            return;
        }

        Apply(to);
        Destroy(this);
        if (args.Contains("oncomplete"))
        {
            GameObject target = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
            target.SendMessage((string)args["oncomplete"], args["oncompleteparams"]);
        }
    }

    static Vector3 Lerp(Vector3 a, Vector3 b, float t)
    {
        return a + (b - a) * t;
    }

    float Ease(float t)
    {
        switch (easeType)
        {
            // Overshoots the end, swings back and settles on it: a damped wave that is 0 at the
            // start and exactly 1 at the end.
            case EaseType.spring: return 1f - (float)(Math.Cos(2.5 * Math.PI * t) * Math.Exp(-5.0 * t));
            // Pulls back a little below the start, then goes to the end.
            case EaseType.easeInBack: return t * t * (2.7f * t - 1.7f);
            default: return t;
        }
    }
}
