using UnityEngine;
using GameCommon;

/// <summary>
/// Mounts of the Mount table. An unlock is saved as the PlayerPrefs key "MountUnlocked" + id.
/// </summary>
public class MountAssetManager
{
    private static MountAssetManager _Instance;
    public static MountAssetManager Instance
    {
        get
        {
            if (_Instance == null) _Instance = new MountAssetManager();
            return _Instance;
        }
    }

    MountData GetRow(int mountId)
    {
        return DataFileManager.Instance.GetData<MountData>("Mount").Find(m => m.id == mountId);
    }

    public bool IsUnlocked(int mountId)
    {
        return GetRow(mountId).price == 0 || PlayerPrefs.HasKey("MountUnlocked" + mountId);
    }

    /// <summary>
    /// Pays the mount's price; when short of money, Pay tells the player and nothing is unlocked.
    /// </summary>
    public void UnlockEntry(int mountId)
    {
        MountData m = GetRow(mountId);
        if (IsUnlocked(mountId)) return;
        if (GameFlow.Pay(m.payType, m.price, 1))
        {
            PlayerPrefs.SetInt("MountUnlocked" + mountId, 1);
            UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
        }
    }

    public int GetMountStar(int mountId)
    {
        return GetRow(mountId).star;
    }

    public string GetUnlockCondition(int mountId)
    {
        return GetRow(mountId).condition;
    }

    public MountData.eMountSkillType[] GetMountSkill(int mountId)
    {
        return GetRow(mountId).skills;
    }

    public string GetMountDetails(int mountId)
    {
        return GetRow(mountId).details;
    }
}
