using System;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Saved game values over PlayerPrefs, one key per member (the member's name). The defaults
/// are those of a new save, so every screen opens on it.
/// </summary>
public static class SaveDataManager
{
    static int Get(int def = 0, [CallerMemberName] string key = null)
    {
        return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) : def;
    }

    static void Set(int value, [CallerMemberName] string key = null)
    {
        PlayerPrefs.SetInt(key, value);
    }

    static string GetStr(string def, [CallerMemberName] string key = null)
    {
        return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key) : def;
    }

    // 货币
    public static int CoinCount { get { return Get(1000); } set { Set(value); } }
    public static int DiamondCount { get { return Get(20); } set { Set(value); } }
    public static int Recharge { get { return Get(); } set { Set(value); } }
    public static int HighScore { get { return Get(); } set { Set(value); } }

    // 角色、宠物、坐骑
    public static int CurrentRoleID { get { return Get(1); } set { Set(value); } }
    public static int RelayRoleID { get { return Get(); } set { Set(value); } }
    public static int RoleClothers { get { return Get(); } set { Set(value); } }
    public static int IshasGraceClo { get { return Get(); } set { Set(value); } }
    public static int IshasJoeClo { get { return Get(); } set { Set(value); } }
    public static int CurrentRideID { get { return Get(1); } set { Set(value); } }
    public static int CurrentChoseButton { get { return Get(1); } }
    public static int FitRobotRivive { get { return Get(); } set { Set(value); } }

    /// <summary>
    /// 0 means the role is locked; role 1 starts at level 1.
    /// </summary>
    public static int getRoleLevel(int roleId)
    {
        return Get(roleId == 1 ? 1 : 0, "RoleLevel" + roleId);
    }

    public static void setRoleLevel(int roleId, int level)
    {
        Set(level, "RoleLevel" + roleId);
    }

    public static void SetRoleIDInterval(int roleId, float seconds)
    {
        PlayerPrefs.SetFloat("RoleInterval" + roleId, seconds);
    }

    public static void SetRoleIDDuration(int roleId, float seconds)
    {
        PlayerPrefs.SetFloat("RoleDuration" + roleId, seconds);
    }

    /// <summary>
    /// Unsaved, a role's level-1 duration: 3, 4 and 5 seconds for roles 1, 2 and 3.
    /// </summary>
    public static float GetRoleIDDuration(int roleId)
    {
        string key = "RoleDuration" + roleId;
        return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetFloat(key) : 2 + roleId;
    }

    /// <summary>
    /// The pet in a slot, 0 for none; slot 1 holds pet 1 on a new save.
    /// </summary>
    public static int getPetIDInPos(int pos)
    {
        return Get(pos == 1 ? 1 : 0, "PetIDInPos" + pos);
    }

    // 道具
    public static int ProtectionProCount { get { return Get(); } set { Set(value); } }
    public static int StartAddSpeedProCount { get { return Get(); } set { Set(value); } }
    public static int MagentProoCount { get { return Get(); } set { Set(value); } }
    public static int RolerelayProCount { get { return Get(); } set { Set(value); } }
    public static int GhostDrugProCount { get { return Get(); } set { Set(value); } }
    public static int RandomProp { get { return Get(); } set { Set(value); } }
    public static int UseGhostDrug { get { return Get(); } set { Set(value); } }

    // 每日登录
    public static int RewarDays { get { return Get(1); } set { Set(value); } }
    public static int ContinuousLogin { get { return Get(); } set { Set(value); } }

    /// <summary>
    /// The name UI_DailyLogIn gives its claim button: the one its click takes while today's reward
    /// is unclaimed, the received sprite's once it is claimed.
    /// </summary>
    public static string EverydayLogBtn
    {
        get { return IsRecReward == 0 ? "UI_EveryDayLogin_RewardBtn" : "UI_EveryDayLogin_Rec"; }
    }

    /// <summary>
    /// 1 once today's reward is claimed. The claim's date is kept, and on a later calendar day
    /// this reads 0 again.
    /// </summary>
    public static int IsRecReward
    {
        get
        {
            string today = DateTime.Today.ToString("yyyyMMdd");
            if (string.CompareOrdinal(today, GetStr("", "IsRecRewardDate")) > 0) return 0;
            return Get();
        }
        set
        {
            Set(value);
            if (value == 1) PlayerPrefs.SetString("IsRecRewardDate", DateTime.Today.ToString("yyyyMMdd"));
        }
    }

    // 礼包
    public static int Gift_Beginner_Status { get { return Get(); } set { Set(value); } }
    public static int Gift_Fit_Status { get { return Get(); } set { Set(value); } }
    public static int Gift_Super_Status { get { return Get(); } }
    public static int Gift_SuperValue_Status { get { return Get(); } }

    // 引导与其他
    public static int ClickGoTimes { get { return Get(); } set { Set(value); } }
    public static string CurrentPos { get { return GetStr("-127,-82"); } set { PlayerPrefs.SetString("CurrentPos", value); } }
    public static int IsFirstGame { get { return Get(); } set { Set(value); } }
    public static int GuideProgress { get { return Get(); } set { Set(value); } }
    public static int Guide_TouchFinish { get { return Get(); } }
    public static int Guide_TaskProgress { get { return Get(); } set { Set(value); } }
    public static int FingerGuide_Task { get { return Get(); } set { Set(value); } }
    public static int TigerMoveType { get { return Get(); } }
    public static int TigerMoveForwardFinish { get { return Get(); } set { Set(value); } }
    public static int TigerMoveBackFinish { get { return Get(); } set { Set(value); } }
    public static int TigerPurifyFinish { get { return Get(); } set { Set(value); } }
}
