using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 只有一个确定按钮的提示框，按下即关闭，有回调时回调 true。
/// </summary>
public class UI_TipFrame_Alone : UIBase
{
    public UILabel Title;
    public UILabel Message;

    private Action<bool> _callback;

    public static void ShowTip(string title, string message, Action<bool> callback = null)
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic["title"] = title;
        dic["message"] = message;
        dic["callback"] = callback;
        UIManager.Instance.ShowUI("UI_TipFrame_Alone", dic);
    }

    protected override void OnShow()
    {
        base.OnShow();
        Dictionary<string, object> dic = (Dictionary<string, object>)_parameterExtend;
        Title.text = (string)dic["title"];
        Message.text = (string)dic["message"];
        _callback = (Action<bool>)dic["callback"];
    }

    public override void OnClickEventEntry(GameObject clickedObj)
    {
        if (clickedObj.name == "UI_TipFrame_Alone_Ok")
        {
            Action<bool> cb = _callback;
            _callback = null;
            Hide();
            if (cb != null)
            {
                cb(true);
            }
        }
    }
}
