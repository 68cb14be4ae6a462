using UnityEngine;

/// <summary>
/// Main menu: each button opens a screen. Full screens replace the menu (their return buttons show it
/// again); pop-ups open over it and leave it showing when closed. The coin bar comes with the menu.
/// </summary>
public class UI_Menu : UIBase
{
    public GameObject LoginTip;

    private int giftRoleId;

    protected override void OnShow()
    {
        base.OnShow();
        setShowTip();
        UIManager.Instance.ShowUI("UI_Coin");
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
    /// The gift sells role 2 or 3, whichever is still locked; with both unlocked it does not open.
    /// </summary>
    void ShowRoleGift()
    {
        giftRoleId = SaveDataManager.getRoleLevel(2) <= 0 ? 2 : 3;
        if (SaveDataManager.getRoleLevel(giftRoleId) <= 0)
            UI_RoleGift.Show(giftRoleId, OnRoleGift);
    }

    /// <summary>
    /// With a callback the gift is closed here; a purchase goes to billing and its result to UpdateRole.
    /// The role gifts' billing points follow the gifts' (8-13): 14 is role 2, 15 role 3.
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
    /// Shows the tip while today's login reward is unclaimed.
    /// </summary>
    public void setShowTip()
    {
        NGUITools.SetActive(LoginTip, SaveDataManager.IsRecReward == 0);
    }
}
