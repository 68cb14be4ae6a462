// Stands in for iTween (the tweening library): MoveTo, ScaleTo and RotateTo in world space, moving linearly
// whatever the ease type, one component per tween updated by the loop; "oncomplete" is sent by name to
// "oncompletetarget", else to the moved object. Hashtable keys are matched case-insensitively.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>Every ease type moves linearly here.</summary>
    public enum EaseType { linear }

    string kind, oncomplete;
    GameObject completeTarget;
    Vector3[] points;
    float time, elapsed;

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "position", args); }
    public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
    public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotation", args); }
    /// <summary>
    /// This stub's DrawPath does nothing, unlike iTween's DrawPath, which draws the path with gizmo
    /// lines.
    /// </summary>
    public static void DrawPath(Vector3[] path, Color color) { }

    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    static void Launch(GameObject go, string kind, Hashtable raw)
    {
        var a = new Dictionary<string, object>();
        foreach (DictionaryEntry e in raw) a[e.Key.ToString().ToLowerInvariant()] = e.Value;
        foreach (iTween old in go.GetComponents<iTween>())
            if (old.kind == kind) { old.enabled = false; Destroy(old); }

        iTween t = go.AddComponent<iTween>();
        t.kind = kind;
        t.time = Num(a, "time", 1f);
        object o;
        if (a.TryGetValue("oncomplete", out o)) t.oncomplete = o as string;
        if (a.TryGetValue("oncompletetarget", out o)) t.completeTarget = o as GameObject;

        Vector3 from = t.Current(), to = a.TryGetValue(kind, out o) ? (Vector3)o : from;
        to = new Vector3(Num(a, "x", to.x), Num(a, "y", to.y), Num(a, "z", to.z));
        if (kind == "rotation") to = from + new Vector3(Turn(to.x - from.x), Turn(to.y - from.y), Turn(to.z - from.z));
        var path = new List<Vector3> { from, to };
        if (kind == "position" && a.TryGetValue("path", out o))
        {
            path = new List<Vector3>((Vector3[])o);
            if (!a.TryGetValue("movetopath", out o) || !false.Equals(o)) path.Insert(0, from);
        }
        t.points = path.ToArray();
    }

    static float Num(Dictionary<string, object> a, string key, float value)
    {
        object o;
        return a.TryGetValue(key, out o) ? Convert.ToSingle(o) : value;
    }
    static float Turn(float d) { d %= 360f; return d > 180f ? d - 360f : d < -180f ? d + 360f : d; }

    Vector3 Current()
    {
        return kind == "position" ? transform.position : kind == "scale" ? transform.localScale : transform.eulerAngles;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float f = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
        Vector3 v = At(f);
        if (kind == "position") transform.position = v;
        else if (kind == "scale") transform.localScale = v;
        else transform.eulerAngles = v;
        if (f < 1f) return;
        enabled = false;
        Destroy(this);
        if (!string.IsNullOrEmpty(oncomplete))
            (completeTarget != null ? completeTarget : gameObject).SendMessage(oncomplete, null, SendMessageOptions.DontRequireReceiver);
    }

    // the point at fraction f of the path's length
    Vector3 At(float f)
    {
        float total = 0f;
        for (int i = 1; i < points.Length; i++) total += Vector3.Distance(points[i - 1], points[i]);
        float d = f * total;
        for (int i = 1; i < points.Length; i++)
        {
            float seg = Vector3.Distance(points[i - 1], points[i]);
            if (d <= seg && seg > 0f) return Vector3.Lerp(points[i - 1], points[i], d / seg);
            d -= seg;
        }
        return points[points.Length - 1];
    }
}
