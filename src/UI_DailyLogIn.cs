/*
 * Seven-day login reward panel. RewarDays is the current day, from 1 to 7. OnShow marks earlier
 * days as received, the current day as current, and later days as hidden. The reward button grants
 * that day's reward only while IsRecReward is 0, opening UI_BuySuccess with a "sprite,count"
 * string. After that, RewarDays steps forward with 7 wrapping to 1, IsRecReward is set to 1, and
 * the panel closes.
 */
using UnityEngine;
public class UI_DailyLogIn : UIBase
{
    public UISprite RewardBtn;
    public UISprite[] Curdays;
    public UISprite[] Recdays;
    public UISprite[] Days;
    int i;

    public override void OnClickEventEntry(GameObject clickedObj)
    {
        base.OnClickEventEntry(clickedObj);
        if (clickedObj.name == "UI_EveryDayLogin_RewardBtn")
        {
            // The arrays are indexed from zero, so day 1 is element 0, and RewarDays must be
            // between 1 and 7.
            Curdays[SaveDataManager.RewarDays - 1].active = false;
            Recdays[SaveDataManager.RewarDays - 1].active = true;
            if (SaveDataManager.IsRecReward == 0)
            {
                SaveDataManager.ContinuousLogin++;
                if (SaveDataManager.RewarDays == 1)
                {
                    SaveDataManager.DiamondCount += 20;//添加钻石
                    // The string follows UI_BuySuccess's format: "UI_BuyScu_Diamond,20" picks a
                    // sprite from that panel's own atlas and shows the count 20.
                    UIManager.Instance.ShowUI("UI_BuySuccess", "UI_BuyScu_Diamond,20");
                    JavaCommunication.Instance.OnTDEvent("流失与留存", "留存情况", "连续领取1次登录奖励");//打点

                }
                else if (SaveDataManager.RewarDays == 2)
                {
                    GlobalEvent.NotifySpecial(GameCommon.TaskData.eTaskConditionType.SpecialGotoGacha, 2);
                    SaveDataManager.CoinCount += 3000;
                    UIManager.Instance.ShowUI("UI_BuySuccess", "UI_BuyScu_Coin,3000");
                    JavaCommunication.Instance.OnTDEvent("流失与留存", "留存情况", "连续领取2次登录奖励");
                }
                else if (SaveDataManager.RewarDays == 3)
                {
                    SaveDataManager.ProtectionProCount += 5;//添加霸王盾道具
                    UIManager.Instance.ShowUI("UI_BuySuccess", "UI_BuyScu_PetChilp,5");
                    JavaCommunication.Instance.OnTDEvent("流失与留存", "留存情况", "连续领取3次登录奖励");
                }
                else if (SaveDataManager.RewarDays == 4)
                {
                    SaveDataManager.DiamondCount += 10;//添加钻石
                    UIManager.Instance.ShowUI("UI_BuySuccess", "UI_BuyScu_LuckyCoin,10");
                    JavaCommunication.Instance.OnTDEvent("流失与留存", "留存情况", "连续领取4次登录奖励");
                }
                else if (SaveDataManager.RewarDays == 5)
                {
                    SaveDataManager.GhostDrugProCount += 5;//添加复活药水
                    UIManager.Instance.ShowUI("UI_BuySuccess", "UI_BuyScu_GhostDug,5");
                    JavaCommunication.Instance.OnTDEvent("流失与留存", "留存情况", "连续领取5次登录奖励");
                }
                else if (SaveDataManager.RewarDays == 6)
                {
                    SaveDataManager.CoinCount += 10000;//添加金币数量
                    UIManager.Instance.ShowUI("UI_BuySuccess", "UI_BuyScu_MoreCoin,10000");
                    JavaCommunication.Instance.OnTDEvent("流失与留存", "留存情况", "连续领取6次登录奖励");
                }
                else if (SaveDataManager.RewarDays == 7)
                {
                    SaveDataManager.DiamondCount += 30;//添加钻石
                    UIManager.Instance.ShowUI("UI_BuySuccess", "UI_BuyScu_Diamond,30");
                    JavaCommunication.Instance.OnTDEvent("流失与留存", "留存情况", "连续领取7次登录奖励");
                }
            }
            // Tells UI_Coin to re-read the counts after the grant.
            UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
            SaveDataManager.RewarDays++;
            // For example, a press on day 7 moves RewarDays to 8, which wraps to 1.
            if (SaveDataManager.RewarDays > 7)
            {
                SaveDataManager.RewarDays = 1;
                JavaCommunication.Instance.OnTDEvent("流失与留存", "留存情况", "连续7天以上登录");
            }

            SaveDataManager.IsRecReward = 1;
            UIManager.Instance.CloseUI("UI_DailyLogIn", true);
        }
        else if (clickedObj.name == "UI_EveryDayLogin_RightBtn")
        {

        }
    }


    protected override void OnShow()
    {
        base.OnShow();
        // The button's object name is taken from EverydayLogBtn. The click handler only grants a
        // reward when that name is "UI_EveryDayLogin_RewardBtn".
        RewardBtn.transform.name = SaveDataManager.EverydayLogBtn;
        if (SaveDataManager.EverydayLogBtn != null)
        RewardBtn.spriteName = SaveDataManager.EverydayLogBtn;
        // For example, with RewarDays = 3, days 1 and 2 show as received, day 3 shows as current
        // and logs an event, and days 4 to 7 are hidden.
        for (int i = 1; i < 8; i++)
        {
            if (SaveDataManager.RewarDays == i)
            {
                Days[i - 1].active = true;
                Curdays[i - 1].active = true;
                JavaCommunication.Instance.OnTDEvent("流失与留存", "留存情况", "连续登录" + i + "天");
            }
            if (i < SaveDataManager.RewarDays)
            {
                Recdays[i - 1].active = true;
                Days[i - 1].active = true;
            }
            if (i > SaveDataManager.RewarDays)
            {
                Days[i - 1].active = false;
                Recdays[i - 1].active = false;
                Curdays[i - 1].active = false;
            }
        }
    }
    protected override void OnHide()
    {
        base.OnHide();
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
