using System;
using System.Collections.Generic;
using UnityEngine;
using GameCommon;

/// <summary>
/// Achievements of the Achieve table. Progress and claims are saved as the PlayerPrefs keys
/// "AchieveProgress" + id and "AchieveClaimed" + id.
/// </summary>
public class AchieveAssetManager
{
    private static AchieveAssetManager _Instance;
    public static AchieveAssetManager Instance
    {
        get
        {
            if (_Instance == null) _Instance = new AchieveAssetManager();
            return _Instance;
        }
    }

    List<TaskData> Rows
    {
        get { return DataFileManager.Instance.GetData<TaskData>("Achieve"); }
    }

    TaskData GetRow(int id)
    {
        return Rows.Find(t => t.id == id);
    }

    static int Progress(int id)
    {
        return PlayerPrefs.HasKey("AchieveProgress" + id) ? PlayerPrefs.GetInt("AchieveProgress" + id) : 0;
    }

    static bool Claimed(int id)
    {
        return PlayerPrefs.HasKey("AchieveClaimed" + id);
    }

    public string GetName(int id)
    {
        return GetRow(id).name;
    }

    public int GetRewardID(int id)
    {
        return GetRow(id).rewardId;
    }

    public void DrawReward(int rewardId)
    {
        TaskData t = Rows.Find(r => r.rewardId == rewardId);
        if (t.rewardType == 2) SaveDataManager.DiamondCount += t.rewardNum;
        else SaveDataManager.CoinCount += t.rewardNum;
        UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
    }

    /// <summary>
    /// Marks the achievement claimed.
    /// </summary>
    public void ChangeAchieveProgress(int id)
    {
        PlayerPrefs.SetInt("AchieveClaimed" + id, 1);
    }

    /// <summary>
    /// One row per achievement for UI_Achieve_Item. isComplete is "progress/target" while open,
    /// "claim" when reached and unclaimed, "null" once claimed.
    /// </summary>
    public List<Dictionary<string, string>> GetAchieveList()
    {
        List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
        foreach (TaskData t in Rows)
        {
            int p = Progress(t.id);
            list.Add(new Dictionary<string, string>
            {
                { "id", t.id.ToString() },
                { "reward", (t.rewardType == 2 ? "钻石x" : "金币x") + t.rewardNum },
                { "name", t.name },
                { "details", t.details },
                { "isComplete", Claimed(t.id) ? "null" : p >= t.target ? "claim" : p + "/" + t.target },
                { "type", t.type },
                { "cup", t.cup },
            });
        }
        return list;
    }

    /// <summary>
    /// From GlobalEvent. Meters reports the distance reached, so the best one is kept; other
    /// reports add their amount; a special report counts once. Claimed achievements stay as they are.
    /// </summary>
    public void OnTaskChanged(TaskData.eTaskConditionType type, int value, bool special)
    {
        foreach (TaskData t in Rows)
        {
            if (t.condition != type || Claimed(t.id)) continue;
            int p = Progress(t.id);
            if (special) p++;
            else if (type == TaskData.eTaskConditionType.Meters) p = Math.Max(p, value);
            else p += value;
            PlayerPrefs.SetInt("AchieveProgress" + t.id, Math.Min(p, t.target));
        }
    }
}
