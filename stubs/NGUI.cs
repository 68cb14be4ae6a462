// Stands in for NGUI 3 (the UI toolkit): the widgets, button helpers and tweens the game's windows use, as plain
// MonoBehaviours that draw nothing. Clicks arrive as OnPress / OnClick messages from the host.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    float opacity = 1f;
    public float alpha { get { return opacity; } set { opacity = Mathf.Clamp01(value); } }
    public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName;
    float fill = 1f;
    public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
}

public class UISpriteData
{
    public string name;
}

/// <summary>Holds only the names of its sprites.</summary>
public class UIAtlas : MonoBehaviour
{
    public List<string> spriteList = new List<string>();
    public UISpriteData GetSprite(string name)
    {
        return spriteList.Contains(name) ? new UISpriteData { name = name } : null;
    }
}

public class UIButton : MonoBehaviour
{
    /// <summary>Switches the button's collider (so it takes no clicks), or the component when it has none.</summary>
    public bool isEnabled
    {
        set { Collider c = collider; if (c != null) c.enabled = value; else enabled = value; }
    }
}

public class UISlider : MonoBehaviour
{
    float current = 1f;
    public float value { get { return current; } set { current = Mathf.Clamp01(value); } }
}

public class UIScrollBar : MonoBehaviour
{
    float current;
    public float value { get { return current; } set { current = Mathf.Clamp01(value); } }
}

/// <summary>A check box; toggles of one group other than 0 are radio buttons.</summary>
public class UIToggle : MonoBehaviour
{
    static readonly List<UIToggle> list = new List<UIToggle>();
    public int group;
    public bool startsActive;
    bool isOn = true, ready;

    public bool value
    {
        get { return ready ? isOn : startsActive; }
        set { if (!ready) startsActive = value; else if (group == 0 || value) Set(value); }
    }
    public bool isChecked { get { return value; } set { this.value = value; } }

    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }
    void Start() { ready = true; isOn = !startsActive; Set(startsActive); }
    void OnClick() { if (enabled) value = !value; }

    void Set(bool state)
    {
        if (isOn == state) return;
        isOn = state;
        if (state && group != 0)
            foreach (UIToggle t in list.ToArray()) if (t != this && t.group == group) t.Set(false);
    }
}

public class UIGrid : MonoBehaviour
{
    public bool repositionNow;
    /// <summary>Counts inactive children too.</summary>
    public Transform GetChild(int index) { return transform.GetChild(index); }
}

public class UIDragScrollView : MonoBehaviour { }

/// <summary>On OnClick sends functionName with its own GameObject to target.</summary>
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick()
    {
        if (enabled && target != null && !string.IsNullOrEmpty(functionName))
            target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}

public static class NGUITools
{
    /// <summary>Activating also activates all children (recursively) when every child is inactive, as NGUI 3 does.</summary>
    public static void SetActive(GameObject go, bool state)
    {
        if (go == null) return;
        if (state) Activate(go.transform); else go.SetActive(false);
    }
    static void Activate(Transform t)
    {
        t.gameObject.SetActive(true);
        foreach (Transform c in t) if (c.gameObject.activeSelf) return;
        foreach (Transform c in t) Activate(c);
    }

    public static bool GetActive(GameObject go) { return go && go.activeInHierarchy; }

    /// <summary>Instantiates prefab under parent with a zero local transform and the parent's layer.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        foreach (Transform c in go.transform) SetLayer(c.gameObject, layer);
    }
}

/// <summary>Runs from 0 to 1 over duration while enabled (a tween enabled in a prefab plays at once), then disables itself.</summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    float progress, direction = 1f;

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }
    public void Play(bool forward) { direction = forward ? 1f : -1f; enabled = true; }

    void Update()
    {
        progress = Mathf.Clamp01(progress + (duration > 0f ? Time.deltaTime / duration : 1f) * direction);
        Sample(progress);
        if (direction > 0f ? progress >= 1f : progress <= 0f) enabled = false;
    }

    protected abstract void Sample(float factor);

    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T t = go.GetComponent<T>();
        if (t == null) t = go.AddComponent<T>();
        t.duration = duration;
        t.progress = 0f;
        t.direction = 1f;
        t.enabled = true;
        return t;
    }
    protected static T Done<T>(T t) where T : UITweener
    {
        if (t.duration <= 0f) { t.Sample(1f); t.enabled = false; }
        return t;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }
    protected override void Sample(float f) { value = from + (to - from) * f; }
    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition t = Begin<TweenPosition>(go, duration);
        t.from = t.value;
        t.to = pos;
        return Done(t);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }
    protected override void Sample(float f) { value = from + (to - from) * f; }
    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale t = Begin<TweenScale>(go, duration);
        t.from = t.value;
        t.to = scale;
        return Done(t);
    }
}

/// <summary>Fades the UIWidget on the same object.</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;
    protected override void Sample(float f)
    {
        UIWidget w = GetComponent<UIWidget>();
        if (w != null) w.alpha = from + (to - from) * f;
    }
}
