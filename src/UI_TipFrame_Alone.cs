using System;
using UnityEngine;

/// <summary>
/// A tip with one OK button: pressing it closes the tip and calls the callback, if any, with true.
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
