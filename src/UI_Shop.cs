using UnityEngine;

/// <summary>
/// 商店。参数是 UI_Coin 传来的 "CoinBtn+" / "BloodBtn+" / "DiamondBtn+"，与页签同名，只显示该页签。
/// </summary>
public class UI_Shop : UIBase
{
    public GameObject[] Tabs;

    protected override void OnShow()
    {
        base.OnShow();
        for (int i = 0; i < Tabs.Length; i++)
        {
            NGUITools.SetActive(Tabs[i], Tabs[i].name == (string)_parameterExtend);
        }
    }

    public override void OnClickEventEntry(GameObject clickedObj)
    {
        if (clickedObj.name == "UI_Shop_Close")
        {
            Hide();
        }
    }
}
