/*
 * Coin and diamond counter bar. Init subscribes to UpdataCoinData and fills the labels once, and
 * every later notification re-reads the counts from SaveDataManager. A click on a "+" button opens
 * UI_Shop. If one of several selection panels is open, those panels close and UI_Menu is shown
 * behind the shop.
 */
using GameCommon;
using UnityEngine;

public class UI_Coin : UIBase {
    public UILabel CoinCount;
    public UILabel DiamondCount;

    protected override void Init() {
        base.Init();
        UIManager.RegisterUIEventHander(UIEventType.UpdataCoinData, OnEvent);
        GetCoinData();
    }

    void OnEvent(UIEventType eventType, object param) {
        GetCoinData();
    }

    public override void OnClickEventEntry(GameObject clickedObj)
    {
        base.OnClickEventEntry(clickedObj);
        // Every click, on any object, sends UIChangeRotate with 0.
        UIManager.UIEventNotify(UIEventType.UIChangeRotate, 0);
        if (clickedObj.name == "UI_Menu_CoinBtn+" || clickedObj.name == "UI_Menu_BloodBtn+" || clickedObj.name == "UI_Menu_DiamondBtn+")
        {
            // The shop receives the button name without its prefix: "UI_Menu_CoinBtn+" becomes
            // "CoinBtn+".
            string str = clickedObj.name.Substring("UI_Menu_".Length);
            Debuger.Log(str+"点的是什么");
            UIManager.Instance.ShowUI("UI_Shop", str);
            // If any one of these panels is open, close requests go out for all of them, not only
            // the open one.
            if (UIManager.Instance.GetUI("UI_SelRole") != null || UIManager.Instance.GetUI("UI_SelPet") != null || UIManager.Instance.GetUI("UI_TaskAndAchieve") != null||UIManager.Instance.GetUI("UI_Ready") != null
                || UIManager.Instance.GetUI("UI_SelFit") != null || UIManager.Instance.GetUI("UI_Rides") != null)
            {
                UIManager.Instance.CloseUI("UI_Ready", false);
                UIManager.Instance.CloseUI("UI_SelRole", false);
                UIManager.Instance.CloseUI("UI_SelPet", false);
                UIManager.Instance.CloseUI("UI_Rides", false);
                UIManager.Instance.CloseUI("UI_SelFit", false);
                UIManager.Instance.ShowUI("UI_Menu", null);
                UIManager.Instance.CloseUI("UI_TaskAndAchieve", false);
            }
            if (clickedObj.name == "UI_Menu_CoinBtn+")
            {
            }
            else if (clickedObj.name == "UI_Menu_DiamondBtn+")
            {
            }
        }
    }

    /// <summary>
    /// Also refreshes UI_Menu's tip state, so the counts and the tip update together.
    /// </summary>
    public void GetCoinData() {
        (UIManager.Instance.GetUI("UI_Menu") as UI_Menu).setShowTip();
        CoinCount.text = SaveDataManager.CoinCount.ToString();
        DiamondCount.text = SaveDataManager.DiamondCount.ToString();
    }
}
