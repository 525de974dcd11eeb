// Stand-in for iTween: MoveTo, ScaleTo and RotateTo, linear, stepped frame by frame by the engine
// stand-in's frame loop; at the end oncomplete is sent to oncompletetarget (default: the object).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween
{
    public enum EaseType { linear }

    static List<iTween> running = new List<iTween>();

    GameObject target;
    string kind;
    Hashtable args;
    Vector3 from;
    float elapsed;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Add(target, "move", args);

    public static void ScaleTo(GameObject target, Hashtable args) => Add(target, "scale", args);

    public static void RotateTo(GameObject target, Hashtable args) => Add(target, "rotate", args);

    /// <summary>A new tween of one kind on an object replaces the running one of that kind.</summary>
    static void Add(GameObject target, string kind, Hashtable args)
    {
        running.RemoveAll(t => t.target == target && t.kind == kind);
        var tween = new iTween { target = target, kind = kind, args = args };
        tween.from = tween.Value;
        running.Add(tween);
    }

    Vector3 Value
    {
        get
        {
            var t = target.transform;
            return kind == "scale" ? t.localScale : kind == "rotate" ? t.localEulerAngles : args["islocal"] is true ? t.localPosition : t.position;
        }
        set
        {
            var t = target.transform;
            if (kind == "scale") t.localScale = value;
            else if (kind == "rotate") t.localEulerAngles = value;
            else if (args["islocal"] is true) t.localPosition = value;
            else t.position = value;
        }
    }

    /// <summary>The axis moves from where it was to the given value; an axis not given stays.</summary>
    float Axis(string key, float start, float current, float part) =>
        args.ContainsKey(key) ? start + (Convert.ToSingle(args[key]) - start) * part : current;

    internal static void Step()
    {
        running.RemoveAll(t => !t.target);
        foreach (var tween in running.Where(t => t.target.activeInHierarchy).ToList())
        {
            float time = tween.args.ContainsKey("time") ? Convert.ToSingle(tween.args["time"]) : 1f;
            tween.elapsed += Engine.FrameTime;
            float part = time <= 0 ? 1 : Math.Min(1, tween.elapsed / time);
            var v = tween.Value;
            tween.Value = new Vector3(tween.Axis("x", tween.from.x, v.x, part), tween.Axis("y", tween.from.y, v.y, part), tween.Axis("z", tween.from.z, v.z, part));
            if (part < 1) continue;
            running.Remove(tween);
            if (tween.args["oncomplete"] is string method)
            {
                var receiver = tween.args["oncompletetarget"] as GameObject ?? tween.target;
                receiver.SendMessage(method);
            }
        }
    }
}
