/*
 * Keeps a registry of UIBase windows keyed by name, loads window prefabs under UIRoot on first
 * show, and hosts a static event bus with one handler slot per event type. Windows register
 * themselves, because UIBase.Awake calls AddUI with its type name. Awake here must run before any
 * window registers, since it sets Instance and clears the handler array.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class UIManager : MonoBehaviour {

	private string _LastShowUI; 
	public Transform UIRoot;
	
	/// <summary>
	/// Entries are keyed by type name through AddUI(UIBase), so a window is found only when the
	/// requested name matches its class name.
	/// </summary>
	private Dictionary<string,UIBase> _ViewList = new Dictionary<string, UIBase>();
	/// <summary>
	/// In LoadUI, maps a requested name to a different load path; a name without an entry is loaded
	/// as given.
	/// </summary>
	private Dictionary<string, string> _UIResMap = new Dictionary<string, string>();

	public static UIManager Instance = null;
	
	#region UI事件系统
	/// <summary>
	/// One multicast delegate per event type, with indexes running from 1 to UIEventTypeCount - 1.
	/// </summary>
	public static Action<UIEventType, object>[] AllUIEventHandlerList = new Action<UIEventType, object>[(int)UIEventType.UIEventTypeCount];
	#endregion
	

	void Awake()
	{
		Instance = this;
		
		for(int i=0; i<(int)UIEventType.UIEventTypeCount; ++i)
		{
			AllUIEventHandlerList[i] = null;
		}
	}
	
	public bool IsShowing(string name)
	{
		var win=GetUI(name);
		if(win==null)
			return false;
		
		return win.IsShowing;
	}

	/// <summary>
	/// 给出已缓存的窗体
	/// </summary>
	/// <param name="name"></param>
	/// <returns></returns>
	public UIBase GetUI(string name)
	{
		if(this._ViewList == null || string.IsNullOrEmpty(name) 
			|| !this._ViewList.ContainsKey(name))
			return null;

		return this._ViewList[name];
	}
	
	public bool AddUI(UIBase ui)
	{
		if(this._ViewList == null || ui == null) 
			return false;

		return AddUI(ui.GetType().ToString(), ui);
	}
	
	public bool AddUI(string name, UIBase ui)
	{
		if(this._ViewList == null || ui == null || string.IsNullOrEmpty(name) 
			|| this._ViewList.ContainsKey(name)) 
			return false;

		this._ViewList.Add(name, ui);
		return true;
	}
	
	public void RemoveUI(string name, bool destoryUI = false)
	{
		if(this._ViewList == null || string.IsNullOrEmpty(name) 
			|| !this._ViewList.ContainsKey(name)) 
			return ;

		// With destoryUI, only the UIBase component is destroyed, not its GameObject; the entry is
		// removed either way.
		if (destoryUI)
		{
			var ui = this._ViewList[name];
			UnityEngine.Object.Destroy(ui);
		}

		this._ViewList.Remove(name);
	}
	
	public void RemoveUI(UIBase ui, bool destoryUI = false)
	{
		if(this._ViewList == null || ui == null) 
			return;
		
		this.RemoveUI(ui.GetType().ToString(), destoryUI);
	}
	
	public void DestoryUI(string name)
	{
		var ui = this.GetUI(name);
		if (ui != null)
		{
			UnityEngine.Object.Destroy(ui);
		}
	}

	public bool ShowUI (string name, object param = null)
	{
		UIBase ui = null;
		return ShowUI(name, param, ref ui);
	}
	
	public bool ShowUI(string name, object param, ref UIBase ui)
	{			
		if(this._ViewList == null 
			|| string.IsNullOrEmpty(name)) 
			return false;
				
		// Requires the loaded prefab's UIBase class to be named exactly name, since its Awake
		// registration is what the lookup below reads.
		if(!_ViewList.ContainsKey(name))
		{
			LoadUI(name);
			Debuger.Log(string.Format("UI resource {0} is loaded.", name ));
		}
		
		ui = _ViewList[name];
		ui.Show(param);
		
		return true;
	}

	/// <summary>
	/// 关闭显示的UI 如果unload为true 则销毁UI
	/// </summary>
	/// <param name="name"></param>
	/// <param name="unload"></param>
	/// <returns></returns>
	public bool CloseUI(string name, bool unload = false)
	{
		if(this._ViewList == null 
			|| string.IsNullOrEmpty(name) 
			|| !this._ViewList.ContainsKey(name)) 
			return false;
		
		// Hide runs before unloading, so the close event is sent while the window still exists.
		this._ViewList[name].Hide();
		
		if (unload)
		{
			UnLoadUI(name);
		}
		return true;
	}
	
	/// <summary>
	/// 先构建UI在挂接在节点下
	/// </summary>
	/// <param name="path"></param>
	/// <returns></returns>
	public bool LoadUI(string path)
	{
		if(string.IsNullOrEmpty(path) 
			|| this.UIRoot == null) 
			return false;

		if(_UIResMap.ContainsKey(path))
			path = _UIResMap[path];
		
		var obj = AssetLoader.Instance.LoadUI (path);
		
		NGUITools.AddChild(this.UIRoot.gameObject, obj);
		return true;
	}
	
	public void UnLoadUI(string name)
	{
		// The entry is removed now, so the window's later OnDestroy call to RemoveUI finds no key
		// and returns.
		Destroy(_ViewList[name].gameObject);
		_ViewList.Remove (name);
		Resources.UnloadUnusedAssets ();
		System.GC.Collect ();
	}

    public void UnLoadAllUI()
    {
        // Unity defers Destroy to the end of the frame, so each window's RemoveUI runs against the
        // already cleared dictionary and does nothing.
        List<string> delList = new List<string>(_ViewList.Keys);

        for (int i = 0; i < delList.Count; ++i)
			Destroy(_ViewList[delList[i]].gameObject);

        _ViewList.Clear();
		Resources.UnloadUnusedAssets ();
    }

    #region UI事件注册发送等

    public static void RegisterUIEventHander(UIEventType teventType, Action<UIEventType, object> hander)
    {
        // Unknown, UIEventTypeCount and values above it are ignored, so the array index stays in bounds.
        if (teventType == UIEventType.Unknown || teventType >= UIEventType.UIEventTypeCount) return;

        int ieventType = (int)teventType;

        if (ieventType <= 0) return;

        // Assigning when the slot is empty and combining otherwise builds one multicast delegate
        // per type; the same handler added twice runs twice.
        if (AllUIEventHandlerList[ieventType] == null)
        {
            AllUIEventHandlerList[ieventType] = hander;
        }
        else
        {
            AllUIEventHandlerList[ieventType] += hander;
        }


    }

    public static void UnregisterUIEventHander(UIEventType teventType, Action<UIEventType, object> hander)
    {
        if (teventType == UIEventType.Unknown || teventType >= UIEventType.UIEventTypeCount) return;

        int ieventType = (int)teventType;

        if (ieventType <= 0) return;

        if (AllUIEventHandlerList[ieventType] == null) return;

        // Removing the last handler leaves null, which UIEventNotify treats as having no
        // listeners.
        AllUIEventHandlerList[ieventType] -= hander;
    }

    public static void UIEventNotify(UIEventType teventType, object param)
    {
        if (teventType == UIEventType.Unknown || teventType >= UIEventType.UIEventTypeCount) return;

        int ieventType = (int)teventType;

        if (ieventType <= 0) return;

        if (AllUIEventHandlerList[ieventType] != null)
            AllUIEventHandlerList[ieventType](teventType, param);
    }

    #endregion
    /// <summary>
    /// Walks the hierarchy depth first, setting the layer on obj and every descendant.
    /// </summary>
    public static void SetLayerRecursively(GameObject obj, int newLayer)
    {  
        obj.layer = newLayer;  

        foreach (Transform child in obj.transform) {  
            SetLayerRecursively(child.gameObject, newLayer);
        }  
    } 
}
