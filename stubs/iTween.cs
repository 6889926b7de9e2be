// Small working replacement for iTween: MoveTo, ScaleTo and RotateTo move the named axes ("x", "y",
// "z") of position, scale or euler angles toward the value over "time" seconds or at "speed" units a
// second. Every easing runs linear. "loopType" pingPong goes back and forth; a tween that does not
// loop sends "onComplete" by name to "oncompletetarget" when it ends (an empty name sends nothing).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum LoopType { none, loop, pingPong }
    public enum EaseType { linear, easeInBack, easeInBounce }

    Hashtable args;
    int kind;
    Vector3 from, to;
    float duration, elapsed;
    bool back;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, 0); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, 1); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, 2); }

    static void Launch(GameObject target, Hashtable args, int kind)
    {
        var t = target.AddComponent<iTween>();
        t.args = args;
        t.kind = kind;
        t.from = t.to = t.Value;
        if (args.Contains("x")) t.to.x = Convert.ToSingle(args["x"]);
        if (args.Contains("y")) t.to.y = Convert.ToSingle(args["y"]);
        if (args.Contains("z")) t.to.z = Convert.ToSingle(args["z"]);
        var d = t.to - t.from;
        t.duration = args.Contains("time") ? Convert.ToSingle(args["time"])
            : (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z) / Convert.ToSingle(args["speed"]);
    }

    Vector3 Value
    {
        get { return kind == 0 ? transform.position : kind == 1 ? transform.localScale : transform.eulerAngles; }
        set { if (kind == 0) transform.position = value; else if (kind == 1) transform.localScale = value; else transform.eulerAngles = value; }
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float p = duration <= 0f ? 1f : Math.Min(elapsed / duration, 1f);
        Vector3 a = back ? to : from, b = back ? from : to;
        Value = a + (b - a) * p;
        if (p < 1f) return;
        if (Convert.ToString(args["loopType"]) == "pingPong")
        {
            back = !back;
            elapsed = 0f;
            return;
        }
        enabled = false;
        var method = args["onComplete"] as string;
        if (!string.IsNullOrEmpty(method)) ((args["oncompletetarget"] as GameObject) ?? gameObject).SendMessage(method);
    }
}
