// Stands in for the analytics SDK that the game's Android build calls through JavaCommunication.
// Hands each event as "category/action/label" to OnEvent.
using System;

public static class AnalyticsSdk
{
    /// <summary>Called with each event as it is tracked (the example prints them).</summary>
    public static Action<string> OnEvent;

    public static void Track(string category, string action, string label)
    {
        if (OnEvent != null) OnEvent(category + "/" + action + "/" + label);
    }
}
