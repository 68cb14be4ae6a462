using UnityEngine;

/// <summary>
/// Shop. The parameter from UI_Coin, "CoinBtn+", "BloodBtn+" or "DiamondBtn+", names a tab; only that tab shows.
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
