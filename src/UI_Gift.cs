/*
 * Show packs the gift type and callback into a dictionary, and UIManager passes it on as
 * _parameterExtend; OnShow unpacks it. Buying sends a billing point to JavaCommunication, a result
 * of 0 counts as bought, and every exit runs through Close.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gift offer window. On close it calls onClosed with whether the purchase succeeded.
/// </summary>
public class UI_Gift : UIBase
{
    public UILabel GiftName;

    // 礼包的计费点排在金币、钻石(0-7)之后
    static readonly string[] GiftTypes = { "Beginner", "Experience", "SuperValue", "Fit", "Super", "Revive" };

    private string _giftType;
    private Action<bool> _callback;

    public static void Show(string giftType, Action<bool> onClosed = null)
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic["giftType"] = giftType;
        dic["callback"] = onClosed;
        UIManager.Instance.ShowUI("UI_Gift", dic);
    }

    protected override void OnShow()
    {
        base.OnShow();
        Dictionary<string, object> dic = (Dictionary<string, object>)_parameterExtend;
        _giftType = (string)dic["giftType"];
        _callback = (Action<bool>)dic["callback"];
        GiftName.text = _giftType;
    }

    public override void OnClickEventEntry(GameObject clickedObj)
    {
        if (clickedObj.name == "UI_Gift_Buy")
        {
            // The billing point is 8 plus the gift's position in GiftTypes; for example, "Fit" at
            // index 3 gives 11.
            JavaCommunication.Instance.Purchase(8 + Array.IndexOf(GiftTypes, _giftType), (int result) =>
            {
                Close(result == 0);
            });
        }
        else if (clickedObj.name == "UI_Gift_Close")
        {
            Close(false);
        }
    }

    void Close(bool bought)
    {
        // 先关窗口再回调，回调里可以接着弹下一个礼包
        Action<bool> cb = _callback;
        // The field is cleared first, so a later Close, such as a close click while a purchase is
        // pending, does not run the callback again.
        _callback = null;
        UIManager.Instance.CloseUI("UI_Gift");
        if (cb != null)
        {
            cb(bought);
        }
    }
}
