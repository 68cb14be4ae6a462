using UnityEngine;

/// <summary>
/// 主菜单：每个按钮打开一个界面。整屏界面替换主菜单（它们的返回按钮会重新打开主菜单），
/// 弹窗则盖在主菜单上，关掉后主菜单还在。
/// </summary>
public class UI_Menu : UIBase
{
    public GameObject LoginTip;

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
        case "UI_Menu_Gift": UI_RoleGift.Show(2); break;
        }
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
