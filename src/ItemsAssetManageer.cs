using System.Collections.Generic;
using GameCommon;

/// <summary>
/// The pre-run items of the Items table, and the run bonuses the random item draws.
/// </summary>
public class ItemsAssetManageer
{
    private static ItemsAssetManageer _Instance;
    public static ItemsAssetManageer Instance
    {
        get
        {
            if (_Instance == null) _Instance = new ItemsAssetManageer();
            return _Instance;
        }
    }

    public static float Coinbonus = 0;//金币加成
    public static float Integralbonus = 0;//积分加成

    public List<ItemsData> GetItems()
    {
        return DataFileManager.Instance.GetData<ItemsData>("Items");
    }

    public int GetItemsCount()
    {
        return GetItems().Count;
    }

    /// <summary>
    /// One more of the item in stock; the random item has no stock.
    /// </summary>
    public void AddItemsCount(string protype)
    {
        switch (protype)
        {
            case "ProtectionPro": SaveDataManager.ProtectionProCount++; break;
            case "StartAddSpeedPro": SaveDataManager.StartAddSpeedProCount++; break;
            case "MagentPro": SaveDataManager.MagentProoCount++; break;
            case "RolerelayPro": SaveDataManager.RolerelayProCount++; break;
            case "GhostDrugPro": SaveDataManager.GhostDrugProCount++; break;
        }
    }
}
