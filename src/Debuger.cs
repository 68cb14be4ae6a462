/*
 * Thin wrappers passing messages straight to Unity's Debug log.
 */
using UnityEngine;

public static class Debuger
{
    public static void Log(object msg)
    {
        Debug.Log(msg);
    }

    public static void LogError(object msg)
    {
        Debug.LogError(msg);
    }
}
