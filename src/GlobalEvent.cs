using System;
using System.Collections.Generic;
using GameCommon;

/// <summary>
/// Named events with a handler of (eventId, param), and the task reports that feed achievements.
/// </summary>
public class GlobalEvent
{
    private static GlobalEvent _Instance;
    public static GlobalEvent Instance
    {
        get
        {
            if (_Instance == null) _Instance = new GlobalEvent();
            return _Instance;
        }
    }

    private Dictionary<string, Action<string, object>> handlers = new Dictionary<string, Action<string, object>>();

    public void Subscribe(string eventId, Action<string, object> handler)
    {
        Action<string, object> h;
        handlers.TryGetValue(eventId, out h);
        handlers[eventId] = h + handler;
    }

    public void Unsubscribe(string eventId, Action<string, object> handler)
    {
        Action<string, object> h;
        if (handlers.TryGetValue(eventId, out h)) handlers[eventId] = h - handler;
    }

    public void Notify(string eventId, object param)
    {
        Action<string, object> h;
        if (handlers.TryGetValue(eventId, out h) && h != null) h(eventId, param);
    }

    /// <summary>
    /// A run's progress: value is the amount gained (for Meters, the distance reached).
    /// </summary>
    public static void NotifyTaskChanged(TaskData.eTaskConditionType type, int value)
    {
        AchieveAssetManager.Instance.OnTaskChanged(type, value, false);
    }

    /// <summary>
    /// A one-off action (a gacha visit, a random item, a level-up); value names what it was done with.
    /// </summary>
    public static void NotifySpecial(TaskData.eTaskConditionType type, int value)
    {
        AchieveAssetManager.Instance.OnTaskChanged(type, value, true);
    }
}
