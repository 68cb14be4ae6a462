using System;
using UnityEngine;

/// <summary>
/// 只有一个确定按钮的提示框，按下即关闭，有回调时回调 true。
/// </summary>
public class UI_TipFrame_Alone : UI_TipFrame
{
    public new static void ShowTip(string title, string message, Action<bool> callback = null)
    {
        Open("UI_TipFrame_Alone", title, message, callback);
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
