/*
 * Host drives the game from a console: Main reads one command per line and dispatches to Wait,
 * Click, Tap, Spawn or Show, and each input action ends by running one frame of Loop. Start resets
 * Loop and the shown list, instantiates the "Main" prefab and registers OnShowUI. From then on,
 * every window shown is recorded in shown. Find reads that list to resolve bare names against the
 * newest window first. Show prints the GameFlow state, the run counters and the labels and sprites
 * of each shown window.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The host's part only: loads the start prefab, runs frames and delivers clicks and taps, as Unity and NGUI's
/// camera would. Tests call it too.
/// </summary>
public static class Host
{
    // window roots in the order they were shown (UIEventType.OnShowUI)
    static readonly List<Transform> shown = new List<Transform>();

    public static void Start()
    {
        Loop.Clear();
        shown.Clear();
        Object.Instantiate(Resources.Load("Main"));
        // Registered before the first frame, so windows shown during that frame's updates are
        // recorded.
        UIManager.RegisterUIEventHander(UIEventType.OnShowUI, OnShowUI);
        Loop.Frame(Loop.Delta);
    }

    static void OnShowUI(UIEventType type, object param)
    {
        Transform t = param as Transform;
        // Remove then Add moves a window shown again to the end without duplicating it: [A, B]
        // with A shown again becomes [B, A].
        shown.Remove(t);
        shown.Add(t);
    }

    public static void Wait(float seconds) { Loop.Run(seconds); }

    /// <summary>OnPress(true), OnClick, OnPress(false) on the named object, then one frame.</summary>
    public static bool Click(string name)
    {
        GameObject go = Find(name);
        if (go == null) return false;
        // DontRequireReceiver lets objects that lack some of these handlers take the sequence
        // without errors.
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        Loop.Frame(Loop.Delta);
        return true;
    }

    // "<Window>/<name>" (or "<Window>/<a>/<name>") in that window; else the window shown last that holds it; else the whole scene
    static GameObject Find(string name)
    {
        // For "UI_Main/Pause" the window UI_Main is fetched, then Pause is searched anywhere
        // beneath it, not only among its direct children.
        string[] path = name.Split('/');
        if (path.Length > 1)
        {
            UIBase w = UIManager.Instance.GetUI(path[0]);
            Transform t = w == null ? null : w.transform;
            // The walk stops at the first segment not found, and the method then returns null.
            for (int i = 1; i < path.Length && t != null; i++)
            {
                GameObject g = Under(t, path[i]);
                t = g == null ? null : g.transform;
            }
            return t == null ? null : t.gameObject;
        }
        // Walking from the end makes the most recently shown window win when two windows hold the
        // same name; destroyed roots compare equal to null and are skipped.
        for (int i = shown.Count - 1; i >= 0; i--)
        {
            GameObject g = shown[i] != null ? Under(shown[i], name) : null;
            if (g != null) return g;
        }
        // Scene-wide fallback: the first clickable object with that name in FindObjectsOfType's
        // order, unrelated to the shown list.
        foreach (GameObject g in Object.FindObjectsOfType<GameObject>())
            if (g.name == name && Clickable(g)) return g;
        return null;
    }

    static GameObject Under(Transform t, string name)
    {
        // A name match that is not clickable does not end the search; its children and later
        // siblings are still tried depth-first.
        if (t.name == name && Clickable(t.gameObject)) return t.gameObject;
        foreach (Transform c in t)
        {
            GameObject g = Under(c, name);
            if (g != null) return g;
        }
        return null;
    }

    // active, and its collider (if any) takes clicks
    static bool Clickable(GameObject g)
    {
        Collider c = g.collider;
        // An object with no collider counts as clickable.
        return g.activeInHierarchy && (c == null || c.enabled);
    }

    /// <summary>One frame with the mouse button down.</summary>
    public static void Tap()
    {
        Input.tap = true;
        Loop.Frame(Loop.Delta);
    }

    public static GameObject Spawn(string prefabPath)
    {
        Object prefab = Resources.Load(prefabPath);
        // A missing prefab returns null before any frame runs, which Main reports as not found.
        if (prefab == null) return null;
        GameObject go = Object.Instantiate(prefab) as GameObject;
        Loop.Frame(Loop.Delta);
        return go;
    }

    public static string Show()
    {
        var sb = new StringBuilder();
        GameFlow flow = GameFlow.Instance;
        if (flow != null)
        {
            // The long state ids are cast to the enums so they print as names.
            sb.AppendLine("state: " + (GameState)flow.CurrentState);
            GameObject p = flow.LocalPlayerObj;
            PlayerBehaviour pb = p != null ? p.GetComponent<PlayerBehaviour>() : null;
            sb.AppendLine(pb != null ? "player: " + (PlayerState)pb.CurrentState + " " + p.transform.position : "player: none");
            TurnData r = flow.OneTurnData;
            if (r != null)
                sb.AppendLine(string.Format("run: meters {0} score {1} coins {2} copper {3} silver {4} monsters {5}",
                    r.meters, r.score, r.coins, r.copperCoins, r.silverCoins, r.monsters));
        }
        foreach (Transform w in shown)
        {
            // Windows are listed oldest-shown first; destroyed or inactive ones are left out.
            if (w == null || !w.gameObject.activeInHierarchy) continue;
            UIBase ui = w.GetComponent<UIBase>();
            sb.Append("[" + (ui != null ? ui.GetType().Name : w.name) + "]");
            foreach (UILabel l in w.GetComponentsInChildren<UILabel>())
                sb.Append(" " + l.name + "=" + (l.text ?? "").Replace('\n', ' '));
            foreach (UISprite s in w.GetComponentsInChildren<UISprite>())
                sb.Append(" " + s.name + ":" + s.spriteName);
            sb.AppendLine();
        }
        return sb.ToString();
    }

    public static void Main()
    {
        // Invariant culture makes "wait 0.5" parse and numbers print the same on any machine
        // locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        AnalyticsSdk.OnEvent = e => Console.WriteLine("analytics: " + e);
        Start();
        string line;
        // End of input ends the loop just as "quit" does.
        while ((line = Console.ReadLine()) != null)
        {
            // A count of 2 keeps the rest of the line whole as the argument: "click UI_Main/Pause"
            // gives ["click", "UI_Main/Pause"].
            string[] a = line.Trim().Split(new[] { ' ' }, 2);
            string arg = a.Length > 1 ? a[1].Trim() : "";
            try
            {
                switch (a[0])
                {
                    case "": break;
                    // float.Parse of "" or "abc" throws FormatException, which the catch below
                    // turns into a usage hint.
                    case "wait": Wait(float.Parse(arg)); break;
                    case "click": if (!Click(arg)) Console.WriteLine("not found: " + arg); break;
                    case "tap": Tap(); break;
                    case "spawn": if (Spawn(arg) == null) Console.WriteLine("not found: " + arg); break;
                    case "show": Console.Write(Show()); break;
                    case "quit": return;
                    default: Console.WriteLine("commands: wait <seconds>, click <name> | <Window>/<name>, tap, spawn <prefab>, show, quit"); break;
                }
            }
            catch (FormatException) { Console.WriteLine("wait takes seconds, e.g. wait 5"); }
        }
    }
}
