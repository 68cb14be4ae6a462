using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts on a cleared scene with the start prefab, as the example does, and drives it with
/// clicks and frames. A message, coroutine or Invoke that throws on the way fails the test.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter Output = new StringWriter();

    protected GameTest()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Console.SetOut(Output);
        Host.Start();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.DoesNotContain("Exception", Output.ToString());
    }

    protected static void Click(string name)
    {
        Assert.True(Host.Click(name), "not found: " + name);
    }

    protected static bool Showing(string window)
    {
        return UIManager.Instance.IsShowing(window);
    }

    /// <summary>The component on "Window/child/.../name".</summary>
    protected static T Get<T>(string path) where T : Component
    {
        string[] parts = path.Split('/');
        Transform t = UIManager.Instance.GetUI(parts[0]).transform;
        for (int i = 1; i < parts.Length; i++)
            t = Descendant(t, parts[i]);
        return t.GetComponent<T>();
    }

    static Transform Descendant(Transform t, string name)
    {
        foreach (Transform c in t)
        {
            if (c.name == name) return c;
            Transform d = Descendant(c, name);
            if (d != null) return d;
        }
        return null;
    }

    protected static string Text(string path)
    {
        return Get<UILabel>(path).text;
    }

    protected static PlayerBehaviour Player
    {
        get { return GameFlow.Instance.LocalPlayerObj ? GameFlow.Instance.LocalPlayerObj.GetComponent<PlayerBehaviour>() : null; }
    }

    protected static long PlayerState
    {
        get { return Player.CurrentState; }
    }

    /// <summary>Menu, pre-run screen, Go, then frames until the player runs.</summary>
    protected static void StartRun()
    {
        Click("UI_Menu_Start");
        Click("UI_Ready_Go");
        Assert.True(WaitFor(() => Player != null && Player.CurrentState == (long)global::PlayerState.eRun, 5));
    }

    /// <summary>Answers no to every revive and gift offer until the results screen shows.</summary>
    protected static void DeclineToResults()
    {
        Assert.True(WaitFor(() =>
        {
            if (Showing("UI_TipFrame")) Click("UI_TipFrame_No");
            if (Showing("UI_Gift")) Click("UI_Gift_Close");
            return Showing("UI_Balance");
        }, 15));
    }

    /// <summary>Runs frames until the condition holds; false if it did not within the time.</summary>
    protected static bool WaitFor(Func<bool> condition, float seconds)
    {
        for (float t = 0; t < seconds; t += Loop.Delta)
        {
            if (condition()) return true;
            Loop.Frame(Loop.Delta);
        }
        return condition();
    }
}
