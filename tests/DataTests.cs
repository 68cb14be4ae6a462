/*
 * Checks the data layer through the screens, reading results from SaveDataManager, the static item
 * and reward managers and UI labels. The UI event table is checked for notifying its handlers and
 * ignoring out-of-range types, the random item for draws and cost, and the daily login for
 * once-per-day grants. Some state persists across steps: NextDay rewrites the saved last-claim
 * date, and the random item's bonuses are static, so the test resets them at its end.
 */
using System;
using System.Collections.Generic;
using GameCommon;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;

/// <summary>
/// The data layer as the screens use it: the UI event table, the random item and the daily login reward.
/// </summary>
public class DataTests : GameTest
{
    [Fact]
    public void UIEventTableNotifiesRegisteredHandlersAndIgnoresOutOfRangeTypes()
    {
        List<string> got = new List<string>();
        Action<UIEventType, object> a = (t, p) => got.Add("a" + p);
        Action<UIEventType, object> b = (t, p) => got.Add("b" + p);
        // Two handlers are on ShowFPS. Notify 1 reaches both, giving a1 and b1. After a is
        // unregistered, notify 2 gives only b2, and ShowMainTips has no handler.
        UIManager.RegisterUIEventHander(UIEventType.ShowFPS, a);
        UIManager.RegisterUIEventHander(UIEventType.ShowFPS, b);
        UIManager.UIEventNotify(UIEventType.ShowFPS, 1);
        UIManager.UnregisterUIEventHander(UIEventType.ShowFPS, a);
        UIManager.UIEventNotify(UIEventType.ShowFPS, 2);
        UIManager.UIEventNotify(UIEventType.ShowMainTips, 3);
        Assert.Equal(new[] { "a1", "b1", "b2" }, got);

        // Unknown, the count itself, past the count and -1 are all outside the table, so
        // registering and notifying on them adds nothing and got stays at 3.
        foreach (UIEventType t in new[] { UIEventType.Unknown, UIEventType.UIEventTypeCount, UIEventType.UIEventTypeCount + 5, (UIEventType)(-1) })
        {
            UIManager.RegisterUIEventHander(t, a);
            UIManager.UIEventNotify(t, 4);
            UIManager.UnregisterUIEventHander(t, a);
        }
        Assert.Equal(3, got.Count);

        // a new manager (a new start) drops what was registered before it
        Host.Start();
        UIManager.UIEventNotify(UIEventType.ShowFPS, 5);
        Assert.Equal(3, got.Count);
    }

    [Fact]
    public void RandomItemDrawsBonusOrItemByWeightAndRaisesPointsPerPickup()
    {
        Click("UI_Menu_Start");
        Random.seed = 206; // roll 35, the first of band 35-39: coins +100%, score +10%
        Click("UI_Ready/RandomPro/UI_Ready_Buy");
        // The coin count is 500 after the first draw and 0 after the second, so the second draw
        // cost 500.
        Assert.Equal(500, SaveDataManager.CoinCount);
        Assert.Equal("500", Text("UI_Coin/CoinCount"));
        Assert.Equal(1f, ItemsAssetManageer.Coinbonus);
        Assert.Equal(0.1f, ItemsAssetManageer.Integralbonus);
        Assert.Equal(11, RewardAssetManager.Instance.CurrentScore());
        Assert.Equal("恭喜您获得：金币+100%", Text("UI_TipFrame_Alone/Message"));
        Assert.Equal("X 0", Text("UI_Ready/StartAddSpeedPro/ProCount"));

        Random.seed = 149; // roll 57, the first of band 57-59: one speed start, score +30%
        Click("UI_Ready/RandomPro/UI_Ready_Buy");
        Assert.Equal(1, SaveDataManager.StartAddSpeedProCount);
        Assert.Equal("X 1", Text("UI_Ready/StartAddSpeedPro/ProCount"));
        Assert.Equal(1f, ItemsAssetManageer.Coinbonus);
        Assert.Equal(13, RewardAssetManager.Instance.CurrentScore());

        // no coins left: told so, nothing drawn
        Click("UI_Ready/RandomPro/UI_Ready_Buy");
        Assert.Equal("金币不足!", Text("UI_TipFrame_Alone/Message"));
        Assert.Equal(0, SaveDataManager.CoinCount);
        // The third click draws nothing, so only the two paid draws are counted.
        Assert.Equal(2, SaveDataManager.RandomProp);

        // The bonuses are static, so they are set back to 0 here to keep them out of later tests.
        ItemsAssetManageer.Coinbonus = ItemsAssetManageer.Integralbonus = 0;
    }

    static void ClaimLogin()
    {
        Click("UI_Menu_Login");
        Click("UI_DailyLogIn/UI_EveryDayLogin_RewardBtn");
    }

    static void NextDay()
    {
        // Stores yesterday as the last claim day in the saved yyyyMMdd form, so today counts as a
        // new day and IsRecReward reads 0.
        PlayerPrefs.SetString("IsRecRewardDate", DateTime.Today.AddDays(-1).ToString("yyyyMMdd"));
    }

    [Fact]
    public void DailyLoginGrantsTodaysRewardOnceAndWrapsAfterDay7()
    {
        Assert.True(Get<Transform>("UI_Menu/UI_Menu_LoginTip").gameObject.activeSelf);
        ClaimLogin();
        // Day 1 grants 40 diamonds and shows the success window, not the login window.
        Assert.Equal(40, SaveDataManager.DiamondCount);
        Assert.Equal("UI_BuyScu_Diamond", Get<UISprite>("UI_BuySuccess/Thing").spriteName);
        Assert.Equal(1, SaveDataManager.IsRecReward);
        Assert.False(Showing("UI_DailyLogIn"));
        Click("UI_BuySucRightBtn");
        Assert.False(Get<Transform>("UI_Menu/UI_Menu_LoginTip").gameObject.activeSelf);

        // the same day again: the button is the received sprite, its click grants nothing, today's slot is still day 2
        Click("UI_Menu_Login");
        // Host.Click returns false here because the reward button cannot be found to click, and
        // the click on the received sprite leaves the diamonds at 40.
        Assert.False(Host.Click("UI_DailyLogIn/UI_EveryDayLogin_RewardBtn"));
        Click("UI_DailyLogIn/UI_EveryDayLogin_Rec");
        Assert.Equal(40, SaveDataManager.DiamondCount);
        Assert.Equal(2, SaveDataManager.RewarDays);

        NextDay();
        Assert.Equal(0, SaveDataManager.IsRecReward);
        ClaimLogin();
        // Day 2 grants 4000 coins and moves RewarDays on to 3.
        Assert.Equal(4000, SaveDataManager.CoinCount);
        Assert.Equal(3, SaveDataManager.RewarDays);

        // With RewarDays set to 7, the screen marks day 7 as current and day 6 as received.
        // Claiming adds 30 diamonds (40 to 70) and wraps RewarDays to 1.
        SaveDataManager.RewarDays = 7;
        NextDay();
        Click("UI_Menu_Login");
        Assert.True(Get<Transform>("UI_DailyLogIn/Day7/Cur").gameObject.activeSelf);
        Assert.True(Get<Transform>("UI_DailyLogIn/Day6/Rec").gameObject.activeSelf);
        Click("UI_DailyLogIn/UI_EveryDayLogin_RewardBtn");
        Assert.Equal(70, SaveDataManager.DiamondCount);
        Assert.Equal(1, SaveDataManager.RewarDays);
    }
}
