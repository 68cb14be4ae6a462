using System.Collections.Generic;
using UnityEngine;
using GameCommon;

public static class Helper
{
    public static Vector3 ToUnityVector3(InteractVector3<float> v)
    {
        return new Vector3(v.x, v.y, v.z);
    }

    public static List<Vector3> ToUnityVector3List(List<InteractVector3<float>> list)
    {
        List<Vector3> result = new List<Vector3>();
        foreach (var v in list) result.Add(ToUnityVector3(v));
        return result;
    }

    /// <summary>
    /// Points local to t, in world space.
    /// </summary>
    public static List<Vector3> ToWorldPoints(Transform t, List<Vector3> points)
    {
        List<Vector3> result = new List<Vector3>();
        foreach (var p in points) result.Add(t.TransformPoint(p));
        return result;
    }

    /// <summary>
    /// The first T on go or below it, depth first; inactive objects only when includeInactive.
    /// </summary>
    public static T GetComponentInChildren<T>(GameObject go, bool includeInactive) where T : Component
    {
        if (!includeInactive && !go.active) return null;
        T c = go.GetComponent<T>();
        if (c != null) return c;
        for (int i = 0; i < go.transform.childCount; ++i)
        {
            c = GetComponentInChildren<T>(go.transform.GetChild(i).gameObject, includeInactive);
            if (c != null) return c;
        }
        return null;
    }

    /// <summary>
    /// World bounds of every Renderer in go's hierarchy; with none, a unit cube at go, scaled as go.
    /// </summary>
    public static Bounds GetBounds(GameObject go)
    {
        bool found = false;
        Bounds b = new Bounds(go.transform.position, go.transform.lossyScale);
        AddBounds(go.transform, ref b, ref found);
        return b;
    }

    static void AddBounds(Transform t, ref Bounds b, ref bool found)
    {
        Renderer r = t.GetComponent<Renderer>();
        if (r != null)
        {
            if (found) b.Encapsulate(r.bounds);
            else b = r.bounds;
            found = true;
        }
        for (int i = 0; i < t.childCount; ++i) AddBounds(t.GetChild(i), ref b, ref found);
    }
}
