/*
 * Shows a two-button confirmation window through UIManager, passing title, message and callback in
 * a dictionary whose keys OnShow reads back. Open takes the window name, so another window can be
 * opened with the same parameters. Buttons are told apart by the clicked object's name, and the
 * callback gets true only for the Yes button.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Yes/no confirmation. With a callback the caller decides when it closes; without one either button closes it.
/// </summary>
public class UI_TipFrame : UIBase
{
    public UILabel Title;
    public UILabel Message;

    protected Action<bool> _callback;

    public static void ShowTip(string title, string message, Action<bool> callback = null)
    {
        Open("UI_TipFrame", title, message, callback);
    }

    protected static void Open(string window, string title, string message, Action<bool> callback)
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic["title"] = title;
        dic["message"] = message;
        dic["callback"] = callback;
        UIManager.Instance.ShowUI(window, dic);
    }

    protected override void OnShow()
    {
        base.OnShow();
        // OnShow expects the exact dictionary Open builds. If the window is shown any other way,
        // the cast or a missing key throws.
        Dictionary<string, object> dic = (Dictionary<string, object>)_parameterExtend;
        Title.text = (string)dic["title"];
        Message.text = (string)dic["message"];
        _callback = (Action<bool>)dic["callback"];
    }

    public override void OnClickEventEntry(GameObject clickedObj)
    {
        if (clickedObj.name == "UI_TipFrame_Yes" || clickedObj.name == "UI_TipFrame_No")
        {
            if (_callback != null)
            {
                _callback(clickedObj.name == "UI_TipFrame_Yes");
            }
            else
            {
                Hide();
            }
        }
    }
}
