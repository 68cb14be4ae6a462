/*
 * OnShow rebuilds the list: old rows are removed, one row is added per achievement and named by
 * its id, and the data is sent afterwards through ShowAchieve. Returning hides this screen and
 * shows the menu again.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tasks and achievements: one UI_Achieve_Item row per achievement, named by its id, filled through the
/// ShowAchieve event.
/// </summary>
public class UI_TaskAndAchieve : UIBase
{
    public UIGrid Grid;

    protected override void OnShow()
    {
        base.OnShow();
        InstantiateItem();
    }

    public override void OnClickEventEntry(GameObject clickedObj)
    {
        if (clickedObj.name == "UI_TaskAndAchieve_Return")
        {
            Hide();
            UIManager.Instance.ShowUI("UI_Menu");
        }
    }

    public void InstantiateItem()
    {
        // 旧行先隐藏，帧末销毁
        for (int i = 0; i < Grid.transform.childCount; i++)
        {
            GameObject old = Grid.transform.GetChild(i).gameObject;
            NGUITools.SetActive(old, false);
            // Destroy is deferred to the end of the frame, so childCount stays the same while this
            // loop runs, and deactivating a row hides it straight away.
            Destroy(old);
        }

        List<Dictionary<string, string>> list = AchieveAssetManager.Instance.GetAchieveList();
        for (int i = 0; i < list.Count; i++)
        {
            GameObject row = NGUITools.AddChild(Grid.gameObject, AssetLoader.Instance.LoadUI("UI_Achieve_Item"));
            // The id in the row's name is what ties it to the matching achievement data.
            row.name = list[i]["id"];
        }
        // 所有行都注册了 ShowAchieve 之后再逐行发数据
        for (int i = 0; i < list.Count; i++)
        {
            UIManager.UIEventNotify(UIEventType.ShowAchieve, list[i]);
        }
        // The grid re-lays out its children on its next update.
        Grid.repositionNow = true;
    }
}
