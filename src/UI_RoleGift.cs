/*
 * Gift popup offering a role. Show packs the role ID and an optional callback into a dictionary,
 * which UIManager passes back as _parameterExtend. OnShow unpacks them, picks the artwork and
 * plays the scale-in tween. The buy and return buttons call the callback with true or false; with
 * no callback, they hide the clicked button and raise OnCloseUI.
 */
using UnityEngine;

public class UI_RoleGift :UIBase
{
    private int RoleId;
    public UISprite RoleContent;


    private System.Action<bool> _callback;
    public static void Show(int roleId, System.Action<bool> callback = null)
    {
        System.Collections.Generic.Dictionary<string, object> dic = new System.Collections.Generic.Dictionary<string, object>();
        dic["roleId"] = roleId;
        dic["callback"] = callback;

        UIManager.Instance.ShowUI("UI_RoleGift", dic);
    }

    protected override void OnShow()
    {
        base.OnShow();
        System.Collections.Generic.Dictionary<string, object> dic = (System.Collections.Generic.Dictionary<string, object>)_parameterExtend;

        // Expects the dictionary built by Show, with both keys present; a missing key throws, and
        // the role ID is parsed again from its string form.
        RoleId = int.Parse(dic["roleId"].ToString());
        _callback = (System.Action<bool>)dic["callback"];

        // Only roles 2 and 3 have artwork; any other ID keeps the sprite the popup already had.
        if (RoleId == 2)
        {
            RoleContent.spriteName = "UI_RoleGift_ZZG";
        }
        else if (RoleId == 3)
        {
            RoleContent.spriteName = "UI_RoleGift_MXY";
        }

        gameObject.GetComponent<TweenScale>().PlayForward();
    }
    protected override void OnHide()
    {
        base.OnHide();
    }

    public override void OnClickEventEntry(GameObject clickedObj)
    {
        if(clickedObj.name == "UI_RoleGift_BuyBtn")
        {
            if (_callback != null)
            {
                _callback(true);
            }
            else
            {
                NGUITools.SetActive(clickedObj, false);
                UIManager.UIEventNotify(UIEventType.OnCloseUI, transform);
            }

        }
        else if (clickedObj.name == "UI_RoleGift_ReturnBtn")
        {
            gameObject.GetComponent<TweenScale>().PlayReverse();
            if (_callback != null)
            {
                _callback(false);
            }
            else
            {
                NGUITools.SetActive(clickedObj, false);
                UIManager.UIEventNotify(UIEventType.OnCloseUI, transform);
            }

        }

    }


    //购买完解锁隐藏人物
    public void UpdateRole(int result)
    {
        // A result of 0 counts as success and raises role 2 or 3 to level 1, while other role IDs
        // change nothing. Any nonzero result only shows a failure tip.
        if (result == 0)
        {
            if (RoleId == 2)
            {
                SaveDataManager.setRoleLevel(2, 1);

            }

            if (RoleId == 3)
            {
                SaveDataManager.setRoleLevel(3, 1);
            }
        }
        else
        {
            UI_TipFrame_Alone.ShowTip("充值提示", "充值失败,请重新尝试 !");
        }
        

    }
}
