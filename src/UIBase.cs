using System;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Base window. It registers itself with UIManager under its class name, so only one instance of
/// each window type is tracked.
/// </summary>
public class UIBase : MonoBehaviour {
	protected object _parameterExtend;
	
	public bool ShowLoading = true;
   public bool notifyShowEvent = true;
	public bool IsShowing
	{
		get { return NGUITools.GetActive(this.gameObject); }
	}

	/// <summary>
	/// 唤出窗体,同时可以接受参数
	/// </summary>
	/// <param name="param"></param>
	public void Show(object param=null)
	{
		this._parameterExtend = param;
		this.OnShow();
	}

	/// <summary>
	/// 隐去窗体
	/// </summary>
	public void Hide()
	{
		this.OnHide();
	}

	/// <summary>
	/// 用于初始化
	/// </summary>
	protected virtual void Init() 
	{
		// Windows start hidden; subclasses that override Init should call base to keep this.
		NGUITools.SetActive(this.gameObject, false);
	}

	/// <summary>
	/// 用于窗体销毁前的释放，该方法在窗体销毁前总是执行的。
	/// </summary>
	protected virtual void Dispose() {}

	/// <summary>
	/// 窗体显示的时候调用
	/// </summary>
	protected virtual void OnShow() 
	{
		NGUITools.SetActive(this.gameObject, true);
        if (notifyShowEvent)
        {
            // Sends the window's transform as the event parameter.
            UIManager.UIEventNotify(UIEventType.OnShowUI,transform);
			
        }
	}

	/// <summary>
	/// 窗体隐去的时候调用
	/// </summary>
	protected virtual void OnHide()
	{
		NGUITools.SetActive(this.gameObject, false);
        if (notifyShowEvent)
        {
            UIManager.UIEventNotify(UIEventType.OnCloseUI,transform);
        }
	}

	/// <summary>
	/// Init this UI Monobehaviour
	/// </summary>
	void Awake()
	{
		// AddUI uses the type name as the key and refuses duplicates. A second instance of the
		// same type is not tracked, and ShowUI cannot reach it.
		UIManager.Instance.AddUI(this);
        // Reset here so a prefab value cannot suppress show and close events.
        notifyShowEvent = true;
        Init();
	}

	/// <summary>
	/// Dispose this ui Monobehaviour
	/// </summary>
	void OnDestroy()
	{
		Dispose();
		UIManager.Instance.RemoveUI(this);

	}

    /// <summary>
    /// 与NGUI绑定的事件入口
    /// </summary>
    /// <param name="clickedObj"></param>
	public virtual void OnClickEventEntry(GameObject clickedObj)
	{
		return ;
	}
}
