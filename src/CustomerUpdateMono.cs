/*
 * Holds countdown callbacks: SetTimer queues an action with its seconds, and each Update subtracts
 * deltaTime and runs, once, every timer that reached zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs timed callbacks from its Update.
/// </summary>
public class CustomerUpdateMono : MonoBehaviour
{
    public static CustomerUpdateMono Instance = null;

    private class Timer
    {
        public float time;
        public Action action;
    }
    private List<Timer> timers = new List<Timer>();

    void Awake()
    {
        Instance = this;
    }

    public void SetTimer(float seconds, Action action)
    {
        Timer t = new Timer();
        t.time = seconds;
        t.action = action;
        timers.Add(t);
    }

    void Update()
    {
        // Iterating a copy lets actions add timers during the loop; a timer added there starts
        // counting on the next Update.
        foreach (Timer t in timers.ToArray())
        {
            t.time -= Time.deltaTime;
            if (t.time <= 0)
            {
                timers.Remove(t);
                t.action();
            }
        }
    }
}
