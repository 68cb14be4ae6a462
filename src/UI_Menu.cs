using UnityEngine;

/// <summary>
/// 主菜单：每个按钮打开一个界面。整屏界面替换主菜单（它们的返回按钮会重新打开主菜单），
/// 弹窗则盖在主菜单上，关掉后主菜单还在。
/// </summary>
public class UI_Menu : UIBase
{
    public GameObject LoginTip;

    private int giftRoleId;

    protected override void OnShow()
    {
        base.OnShow();
        setShowTip();
    }

    public override void OnClickEventEntry(GameObject clickedObj)
    {
        switch (clickedObj.name)
        {
        case "UI_Menu_Start": OpenScreen("UI_Ready"); break;
        case "UI_Menu_Role": OpenScreen("UI_SelRole"); break;
        case "UI_Menu_Ride": OpenScreen("UI_Rides"); break;
        case "UI_Menu_Task": OpenScreen("UI_TaskAndAchieve"); break;
        case "UI_Menu_Set": UIManager.Instance.ShowUI("UI_Quality"); break;
        case "UI_Menu_Login": UIManager.Instance.ShowUI("UI_DailyLogIn"); break;
        case "UI_Menu_Buy": UIManager.Instance.ShowUI("UI_Buy"); break;
        case "UI_Menu_Story": UIManager.Instance.ShowUI("UI_Cartoon"); break;
        case "UI_Menu_Gift": ShowRoleGift(); break;
        }
    }

    /// <summary>
    /// 礼包卖还没解锁的角色 2 或 3；都已解锁时不弹。
    /// </summary>
    void ShowRoleGift()
    {
        giftRoleId = SaveDataManager.getRoleLevel(2) <= 0 ? 2 : 3;
        if (SaveDataManager.getRoleLevel(giftRoleId) <= 0)
            UI_RoleGift.Show(giftRoleId, OnRoleGift);
    }

    /// <summary>
    /// 有回调时由这里关礼包；购买走计费，结果交给 UpdateRole。角色礼包的计费点排在礼包(8-13)之后：14 为角色2，15 为角色3。
    /// </summary>
    void OnRoleGift(bool buy)
    {
        UI_RoleGift gift = (UI_RoleGift)UIManager.Instance.GetUI("UI_RoleGift");
        UIManager.Instance.CloseUI("UI_RoleGift");
        if (buy)
            JavaCommunication.Instance.Purchase(12 + giftRoleId, gift.UpdateRole);
    }

    void OpenScreen(string name)
    {
        UIManager.Instance.CloseUI("UI_Menu");
        UIManager.Instance.ShowUI(name);
    }

    /// <summary>
    /// 今天的登录奖励还没领时显示提示。
    /// </summary>
    public void setShowTip()
    {
        NGUITools.SetActive(LoginTip, SaveDataManager.IsRecReward == 0);
    }
}
