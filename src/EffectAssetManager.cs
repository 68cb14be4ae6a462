/*
 * Instantiates effect prefabs from Resources/Effect by name, at a world position or attached under
 * a target, hands the new object to an optional callback, and DestroyEffect removes one after a
 * delay in seconds.
 */
using System;
using UnityEngine;

/// <summary>
/// Effects, from Resources/Effect/.
/// </summary>
public static class EffectAssetManager
{
    public static void CreateEffect(string name, Vector3 pos, Action<GameObject> onCreated)
    {
        GameObject o = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Effect/" + name), pos, Quaternion.identity) as GameObject;
        if (onCreated != null) onCreated(o);
    }

    // 特效挂在目标下, 跟着目标走
    public static void CreateEffect(string name, Transform target, Action<GameObject> onCreated)
    {
        GameObject o = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Effect/" + name)) as GameObject;
        o.transform.parent = target;
        // Set after parenting, so the effect sits on the target's origin.
        o.transform.localPosition = Vector3.zero;
        if (onCreated != null) onCreated(o);
    }

    public static void DestroyEffect(GameObject o, float t)
    {
        UnityEngine.Object.Destroy(o, t);
    }
}
