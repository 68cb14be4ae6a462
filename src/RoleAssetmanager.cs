using GameCommon;

/// <summary>
/// Roles of the Role table; levels are saved in SaveDataManager.
/// </summary>
public class RoleAssetmanager
{
    private static RoleAssetmanager _Instance;
    public static RoleAssetmanager Instance
    {
        get
        {
            if (_Instance == null) _Instance = new RoleAssetmanager();
            return _Instance;
        }
    }

    RoleData GetRow(int roleId)
    {
        return DataFileManager.Instance.GetData<RoleData>("Role").Find(r => r.id == roleId);
    }

    /// <summary>
    /// The role's model name under Resources/Role/.
    /// </summary>
    public string GetRoleData(int roleId)
    {
        return GetRow(roleId).resName;
    }

    public void LevelUp(int roleId)
    {
        int level = GetRoleLevel(roleId);
        if (level < GetLevelUpper(roleId)) SaveDataManager.setRoleLevel(roleId, level + 1);
    }

    public int GetLevelUpper(int roleId)
    {
        return GetRow(roleId).levelUpper;
    }

    public int GetRoleLevel(int roleId)
    {
        return SaveDataManager.getRoleLevel(roleId);
    }
}
