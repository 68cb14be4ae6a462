/*
 * Checks the screens around the run through the GameTest helpers: the pre-run screen and its item
 * rows, the in-run action prompt, achievements, purchase success, the comic and the HUD.
 * UI_Ready.PlayerIconShow and UI_ActionPro.ClearUserCount reset counters that these screens keep
 * across openings, and tests that depend on them call the reset first. The comic test subscribes
 * to a shared GlobalEvent and removes its handler in a finally block.
 */
using System;
using System.Collections.Generic;
using GameCommon;
using UnityEngine;
using Xunit;

/// <summary>The pre-run screen, item rows, action prompt, achievements, purchase success, comic and HUD.</summary>
public class ScreenTests : GameTest
{
    /// <summary>
    /// Uses activeInHierarchy, so an object under a hidden parent reads false.
    /// </summary>
    static bool Active(string path)
    {
        return Get<Transform>(path).gameObject.activeInHierarchy;
    }

    [Fact]
    public void ReadyScreenBuildsRowsOnceScrollsReturnsAndGoes()
    {
        Click("UI_Menu_Start");
        Transform grid = GameObject.FindGameObjectWithTag("UI_ReadyGrid").transform;
        // Six item rows are built on the first opening.
        Assert.Equal(6, grid.GetComponentsInChildren<UI_ReadyItems>().Length);
        Click("UI_Ready_Return");
        Assert.True(Showing("UI_Menu"));
        Assert.False(Showing("UI_Ready"));
        Click("UI_Menu_Start");
        // Reopening leaves six children, so the rows are not added again.
        Assert.Equal(6, grid.childCount);

        UIScrollBar bar = Get<UIScrollBar>("UI_Ready/ScrollBar");
        Click("UI_Ready_Down");
        Click("UI_Ready_Down");
        // Each Down click moves the scroll bar by 0.2; three Up clicks from 0.4 stop at 0.
        Assert.Equal(0.4f, bar.value, 4);
        Click("UI_Ready_Up");
        Click("UI_Ready_Up");
        Click("UI_Ready_Up");
        Assert.Equal(0f, bar.value);

        Click("UI_Ready_Go");
        // Go starts endless mode and hides the coin bar and the pre-run screen.
        Assert.Equal((long)GameState.EndlessMode, GameFlow.Instance.CurrentState);
        Assert.False(Showing("UI_Coin"));
        Assert.False(Showing("UI_Ready"));
    }

    [Fact]
    public void ReadyMapIconStepsOnEachHideAndSwapsBackgroundAt100()
    {
        // Resets the counter behind the map icon so the walk starts at the first stop.
        UI_Ready.PlayerIconShow = 0;
        Vector3[] stops = { new Vector3(-127, -82, 0), new Vector3(-86, -58, 0), new Vector3(-52, -39, 0),
            new Vector3(-18, -22, 0), new Vector3(27, 4, 0), new Vector3(70, -13, 0) };
        string[] percents = { "16%", "32%", "50%", "66%", "82%", "100%" };
        Click("UI_Menu_Start");
        for (int step = 0; step < 6; step++)
        {
            Assert.Equal("UI_Ready_One", Get<UISprite>("UI_Ready/Map").spriteName);
            Click("UI_Ready_Return");
            Click("UI_Menu_Start");
            // Each opening moves the icon one stop after an animation; the wait of 1.1 lets it
            // finish.
            Host.Wait(1.1f);
            Assert.Equal(percents[step], Text("UI_Ready/Mapprogress"));
            Assert.Equal(stops[step], Get<Transform>("UI_Ready/PlayerIcon").localPosition);
        }
        // The map switches to the second background only after the sixth stop, at 100%.
        Assert.Equal("UI_Ready_Two", Get<UISprite>("UI_Ready/Map").spriteName);
        // past the last stop the icon starts over
        Click("UI_Ready_Return");
        Click("UI_Menu_Start");
        Host.Wait(1.1f);
        Assert.Equal("16%", Text("UI_Ready/Mapprogress"));
        Assert.Equal(stops[0], Get<Transform>("UI_Ready/PlayerIcon").localPosition);
    }

    [Fact]
    public void ItemRowBuysWithCoinsOrDiamondsAndRefusesWhenShort()
    {
        Click("UI_Menu_Start");
        Click("UI_Ready/ProtectionPro/UI_Ready_Buy");
        // The protection item costs all 1000 coins.
        Assert.Equal(0, SaveDataManager.CoinCount);
        Assert.Equal(1, SaveDataManager.ProtectionProCount);
        Assert.Equal("X 1", Text("UI_Ready/ProtectionPro/ProCount"));
        Assert.Equal("0", Text("UI_Coin/CoinCount"));

        Click("UI_Ready/GhostDrugPro/UI_Ready_Buy");
        Click("UI_Ready/RolerelayPro/UI_Ready_Buy");
        Assert.Equal(1, SaveDataManager.GhostDrugProCount);
        Assert.Equal(1, SaveDataManager.RolerelayProCount);
        // The ghost drug and the relay are paid in diamonds: together they take 15 of the 20.
        Assert.Equal(5, SaveDataManager.DiamondCount);
        Assert.False(Showing("UI_TipFrame_Alone"));

        Click("UI_Ready/RolerelayPro/UI_Ready_Buy");
        Assert.True(Showing("UI_TipFrame_Alone"));
        Click("UI_TipFrame_Alone_Ok");
        Click("UI_Ready/MagentPro/UI_Ready_Buy");
        Assert.True(Showing("UI_TipFrame_Alone"));
        // With 5 diamonds and no coins, the relay and the magnet are both refused, and the counts
        // and labels stay unchanged.
        Assert.Equal(1, SaveDataManager.RolerelayProCount);
        Assert.Equal(0, SaveDataManager.MagentProoCount);
        Assert.Equal(5, SaveDataManager.DiamondCount);
        Assert.Equal("X 0", Text("UI_Ready/MagentPro/ProCount"));
    }

    [Fact]
    public void ActionPromptOffersEachOnceAndTimesOutEmpty()
    {
        UI_ActionPro.ClearUserCount();
        var got = new List<string>();
        // The callback receives the chosen item's name, or "" on a timeout.
        UI_ActionPro.ShowPro("actionSprint", got.Add);
        Assert.True(Active("UI_ActionPro/SprintItem"));
        Assert.False(Active("UI_ActionPro/GhostItem"));
        Click("StartSprint");
        UI_ActionPro.ShowPro("actionSprint", got.Add);
        // Once sprint has been chosen, another sprint offer is not shown.
        Assert.False(Showing("UI_ActionPro"));

        UI_ActionPro.ShowPro("both", got.Add);
        Assert.True(Active("UI_ActionPro/GhostItem") && Active("UI_ActionPro/RelayItem"));
        Assert.False(Active("UI_ActionPro/SprintItem"));
        Click("GhostDrug");
        UI_ActionPro.ShowPro("actionRelay", got.Add);
        // After ghost is picked from the double offer, a relay offer is not shown either.
        Assert.False(Showing("UI_ActionPro"));
        Assert.Equal(new[] { "sprint", "ghost" }, got);

        UI_ActionPro.ClearUserCount();
        UI_ActionPro.ShowPro("actionRelay", got.Add);
        Assert.True(Active("UI_ActionPro/RelayItem"));
        Click("ActionRelay");
        UI_ActionPro.ShowPro("actionGhost", got.Add);
        Assert.False(Showing("UI_ActionPro"));

        UI_ActionPro.ClearUserCount();
        UI_ActionPro.ShowPro("actionGhost", got.Add);
        Host.Wait(6);
        // The offer still shows at 6 seconds and closes by 7.5, passing "".
        Assert.True(Showing("UI_ActionPro"));
        Assert.True(WaitFor(() => !Showing("UI_ActionPro"), 1.5f));
        Assert.Equal(new[] { "sprint", "ghost", "relay", "" }, got);
        // a timeout also spends the sprint offer
        UI_ActionPro.ShowPro("actionSprint", got.Add);
        Assert.False(Showing("UI_ActionPro"));
    }

    [Fact]
    public void AchievementsListOneRowEachWithProgressFromTaskEventsAndAClaimPaysAndFinishesTheRow()
    {
        // Kills are expected to add up (4 + 7 reaches 10), while meters keep the best value (300
        // is kept after 120).
        GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.KillMonster, 4);
        GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.Meters, 300);
        GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.Meters, 120);
        Click("UI_Menu_Task");
        // Five rows; the first, a meters task, reads 300/500, and the third, the kill task, reads
        // 4/10 with no reward button.
        Assert.Equal(5, Get<UIGrid>("UI_TaskAndAchieve/Grid").GetComponentsInChildren<UI_Achieve_Item>().Length);
        Assert.Equal("初出茅庐", Text("UI_TaskAndAchieve/1/ShowName"));
        Assert.Equal("300/500", Text("UI_TaskAndAchieve/1/ShowProgress"));
        Assert.Equal("0/1000", Text("UI_TaskAndAchieve/2/ShowProgress"));
        Assert.Equal("4/10", Text("UI_TaskAndAchieve/3/ShowProgress"));
        Assert.Equal("UI_Achieve_CupGold", Get<UISprite>("UI_TaskAndAchieve/5/ItemCup").spriteName);
        Assert.False(Active("UI_TaskAndAchieve/3/RewardButton"));

        GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.KillMonster, 7);
        Click("UI_TaskAndAchieve_Return");
        Click("UI_Menu_Task");
        // The screen is reopened to refresh it; the completed row shows no progress text.
        Assert.Equal("", Text("UI_TaskAndAchieve/3/ShowProgress"));
        Click("UI_TaskAndAchieve/3/RewardButton");
        // The claim pays 10 diamonds (20 to 30) and updates the coin bar.
        Assert.Equal(30, SaveDataManager.DiamondCount);
        Assert.Equal("30", Text("UI_Coin/DiamondCount"));
        Assert.Equal(5, Get<UIGrid>("UI_TaskAndAchieve/Grid").transform.childCount);
        Assert.True(Active("UI_TaskAndAchieve/3/Finished"));
        // The row stays in the grid marked finished, and its reward button can no longer be
        // clicked.
        Assert.False(Host.Click("UI_TaskAndAchieve/3/RewardButton"));

        Click("UI_TaskAndAchieve_Return");
        Assert.True(Showing("UI_Menu"));
    }

    [Fact]
    public void BuySuccessShowsSpriteAndCountAndChainsGiftsOnClose()
    {
        // The parameter is a sprite name and a count, separated by a comma.
        UIManager.Instance.ShowUI("UI_BuySuccess", "UI_BuyScu_Coin,3000");
        Assert.Equal("UI_BuyScu_Coin", Get<UISprite>("UI_BuySuccess/Thing").spriteName);
        Assert.Equal("3000", Text("UI_BuySuccess/ThingNum"));
        Click("UI_BuySucRightBtn");
        Assert.False(Showing("UI_BuySuccess"));
        // Closing the success screen chains the Beginner, Experience and SuperValue gift offers.
        foreach (string gift in new[] { "Beginner", "Experience", "SuperValue" })
        {
            Assert.Equal(gift, Text("UI_Gift/GiftName"));
            Click("UI_Gift_Close");
        }
        Assert.False(Showing("UI_Gift"));
        Assert.True(Showing("UI_Guide_Finger"));
        // After the last gift the finger guide appears, with the guide step set to 11.
        Assert.Equal(11, SaveDataManager.FingerGuide_Task);

        // a later pass offers SuperValue, then the gift not yet bought
        PlayerPrefs.SetInt("Gift_Super_Status", 1);
        UIManager.Instance.ShowUI("UI_BuySuccess", "UI_BuyScu_Diamond,20");
        Assert.Equal("20", Text("UI_BuySuccess/ThingNum"));
        Click("UI_BuySucRightBtn");
        Assert.Equal("SuperValue", Text("UI_Gift/GiftName"));
        Click("UI_Gift_Buy");
        // Buying SuperValue moves on to the Fit gift.
        Assert.Equal("Fit", Text("UI_Gift/GiftName"));
        Click("UI_Gift_Close");
        Assert.False(Showing("UI_Gift"));
    }

    static int TapUntilClosed()
    {
        int taps = 0;
        // The cap of 40 taps ends the loop if the comic never closes.
        while (Showing("UI_Cartoon") && taps < 40) { Host.Tap(); taps++; }
        return taps;
    }

    [Fact]
    public void ComicTapsThroughPagesClosesAndReportsFirstViewingOnce()
    {
        var reports = new List<object>();
        Action<string, object> h = (id, p) => reports.Add(p);
        // GlobalEvent.Instance is shared, so the handler is removed in finally to keep it out of
        // later tests.
        GlobalEvent.Instance.Subscribe("Is_Play_Cartoon", h);
        try
        {
            Click("UI_Menu_Story");
            Assert.True(Active("UI_Cartoon/Page1"));
            // a tap after a panel has played out plays the next one
            Host.Tap();
            Host.Wait(2.2f);
            Host.Tap();
            // A tap after the 2.2-second wait starts the next panel, which is still fading in.
            Assert.True(Get<UISprite>("UI_Cartoon/Page1/Pic2").alpha < 0.5f);
            for (int i = 0; i < 6; i++) Host.Tap();
            Assert.False(Active("UI_Cartoon/Page1"));
            Assert.True(Active("UI_Cartoon/Page2"));
            // Eight more taps close the comic; the first viewing reports true and sets
            // IsFirstGame.
            Assert.Equal(8, TapUntilClosed());
            Assert.Equal(new object[] { true }, reports);
            Assert.Equal(1, SaveDataManager.IsFirstGame);

            // second viewing, waiting on the last panel before the closing tap
            Click("UI_Menu_Story");
            Assert.True(Active("UI_Cartoon/Page1"));
            for (int i = 0; i < 15; i++) Host.Tap();
            Host.Wait(3);
            // After the taps and the wait, a single tap closes the second viewing, which reports
            // false.
            Assert.Equal(1, TapUntilClosed());
            Assert.Equal(new object[] { true, false }, reports);
        }
        finally
        {
            GlobalEvent.Instance.Unsubscribe("Is_Play_Cartoon", h);
        }
    }

    [Fact]
    public void HudShowsDistanceAndPointsAndSkillButtonFollowsEvents()
    {
        StartRun();
        Host.Wait(2);
        string d = Text("UI_Main/Distance");
        Assert.NotEqual("0", d);
        // The distance label matches the run's meters and keeps changing as the run goes on.
        Assert.Equal(GameFlow.Instance.OneTurnData.meters.ToString(), d);
        Host.Wait(1);
        Assert.NotEqual(d, Text("UI_Main/Distance"));

        // A FireCoinCollider one unit ahead gives the first points.
        ScenceInteractObjectManager.Instance.CreatItem(InteractItemType.FireCoinCollider, Player.transform.position + new Vector3(0, 0, 1));
        Assert.True(WaitFor(() => GameFlow.Instance.OneTurnData.score > 0, 2));
        Assert.Equal(GameFlow.Instance.OneTurnData.score.ToString(), Text("UI_Main/Points"));

        Assert.True(Active("UI_Main/UI_Main_Skill"));
        // StopCDProgress hides the skill button, StartCDProgress shows it, and DisableMainSkill
        // hides it again.
        UIManager.UIEventNotify(UIEventType.StopCDProgress, null);
        Assert.False(Active("UI_Main/UI_Main_Skill"));
        UIManager.UIEventNotify(UIEventType.StartCDProgress, null);
        Assert.True(Active("UI_Main/UI_Main_Skill"));
        UIManager.UIEventNotify(UIEventType.DisableMainSkill, null);
        Assert.False(Active("UI_Main/UI_Main_Skill"));
    }
}
