// Stands in for the analytics SDK that the game's Android build calls through JavaCommunication.
// Records each event as "category/action/label"; Loop.Clear empties the list.
using System;
using System.Collections.Generic;

public static class AnalyticsSdk
{
    public static readonly List<string> Events = new List<string>();
    /// <summary>Called with each event as it is tracked (the example prints them).</summary>
    public static Action<string> OnEvent;

    public static void Track(string category, string action, string label)
    {
        string e = category + "/" + action + "/" + label;
        Events.Add(e);
        if (OnEvent != null) OnEvent(e);
    }
}
