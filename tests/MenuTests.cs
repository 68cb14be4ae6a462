/*
 * Drives the main menu and the screens it opens through the GameTest helpers. Each test clicks UI
 * objects by name or path, then checks which screens show, what labels read and what
 * SaveDataManager and the other shared singletons hold. The expected numbers assume a starting
 * save of 1000 coins, 20 diamonds and role 1 at level 1. Purchase offers pay out only after
 * PaymentSdk.AnswerPaid(true) is called. Before that call, an offer leaves the save unchanged.
 */
using GameCommon;
using UnityEngine;
using Xunit;

/// <summary>The main menu and the screens it opens: coin bar, settings, buy, role select, mounts, role gift.</summary>
public class MenuTests : GameTest
{
    /// <summary>
    /// Uses activeSelf, so it reports the object's own flag even when a parent is hidden;
    /// ScreenTests' helper of the same name uses activeInHierarchy instead.
    /// </summary>
    static bool Active(string path)
    {
        return Get<Transform>(path).gameObject.activeSelf;
    }

    [Fact]
    public void MenuButtonsOpenTheirScreensAndTheBackButtonsReturnAndLoginTipHidesOnceClaimed()
    {
        // Each row holds a menu button, the screen it should open, and the button inside that
        // screen that should close it again.
        string[,] hub = {
            { "UI_Menu_Start", "UI_Ready", "UI_Ready_Return" },
            { "UI_Menu_Role", "UI_SelRole", "UI_SelRole_Return" },
            { "UI_Menu_Ride", "UI_Rides", "ReturnButton" },
            { "UI_Menu_Set", "UI_Quality", "CloseButton" },
            { "UI_Menu_Task", "UI_TaskAndAchieve", "UI_TaskAndAchieve_Return" },
            { "UI_Menu_Buy", "UI_Buy", "CloseButton" },
            { "UI_Menu_Gift", "UI_RoleGift", "UI_RoleGift_ReturnBtn" },
            { "UI_Menu_Login", "UI_DailyLogIn", "UI_EveryDayLogin_RewardBtn" },
        };
        // The daily-login tip starts visible and is checked again after the login screen has been
        // through its claim.
        Assert.True(Active("UI_Menu/UI_Menu_LoginTip"));
        for (int i = 0; i < hub.GetLength(0); i++)
        {
            Click("UI_Menu/" + hub[i, 0]);
            // The screen name is passed as the failure message so a failing row can be told apart
            // from the others.
            Assert.True(Showing(hub[i, 1]), hub[i, 1]);
            // The close button is addressed under its screen because names like CloseButton occur
            // on both UI_Quality and UI_Buy.
            Click(hub[i, 1] + "/" + hub[i, 2]);
            Assert.False(Showing(hub[i, 1]), hub[i, 1]);
            Assert.True(Showing("UI_Menu"), hub[i, 1]);
        }
        // the claim's confirmation refreshes the bar and the tip
        Click("UI_BuySucRightBtn");
        // The tip hides only after the claim's confirmation, not when the login screen closes.
        Assert.False(Active("UI_Menu/UI_Menu_LoginTip"));
        // The story button leads to the comic screen that ScreenTests taps through.
        Click("UI_Menu/UI_Menu_Story");
        Assert.True(Showing("UI_Cartoon"));
    }

    [Fact]
    public void CoinBarShowsTheSaveRefreshesOnUpdataCoinDataAndOpensEachShopTab()
    {
        Assert.Equal("1000", Text("UI_Coin/CoinCount"));
        Assert.Equal("20", Text("UI_Coin/DiamondCount"));
        SaveDataManager.CoinCount = 1234;
        SaveDataManager.DiamondCount = 56;
        // The bar does not poll the save: after the two writes above it still reads 1000 until the
        // UpdataCoinData event is sent.
        Assert.Equal("1000", Text("UI_Coin/CoinCount"));
        UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
        Assert.Equal("1234", Text("UI_Coin/CoinCount"));
        Assert.Equal("56", Text("UI_Coin/DiamondCount"));

        // Each coin-bar button opens the shop on its own tab; the inner loop checks that exactly
        // the matching tab is active, e.g. clicking DiamondBtn+ leaves CoinBtn+ and BloodBtn+
        // hidden.
        string[] tabs = { "CoinBtn+", "BloodBtn+", "DiamondBtn+" };
        foreach (string tab in tabs)
        {
            Click("UI_Coin/UI_Menu_" + tab);
            Assert.True(Showing("UI_Shop"));
            foreach (string t in tabs)
                Assert.Equal(t == tab, Active("UI_Shop/" + t));
            Click("UI_Shop/UI_Shop_Close");
            Assert.False(Showing("UI_Shop"));
        }
        // from a sub-screen the shop closes it and brings the menu back
        Click("UI_Menu_Ride");
        Click("UI_Coin/UI_Menu_DiamondBtn+");
        Assert.False(Showing("UI_Rides"));
        Assert.True(Showing("UI_Menu"));
        Assert.True(Showing("UI_Shop"));
    }

    [Fact]
    public void SettingsSetQualitySwitchMusicAndEffectsAndAboutReturns()
    {
        // Set before opening so the High toggle is expected to reflect the current level.
        RuntimeGlobalValue.QALevel = RuntimeGlobalValue.QualityLevel.High;
        Click("UI_Menu_Set");
        Assert.True(Get<UIToggle>("UI_Quality/UI_Quality_High").value);
        Click("UI_Quality_Low");
        Assert.Equal(RuntimeGlobalValue.QualityLevel.Low, RuntimeGlobalValue.QALevel);
        // Choosing another level unchecks High, so the toggles act as one group and the choice is
        // stored in the global level.
        Assert.False(Get<UIToggle>("UI_Quality/UI_Quality_High").value);
        Click("UI_Quality_Normal");
        Assert.Equal(RuntimeGlobalValue.QualityLevel.Normal, RuntimeGlobalValue.QALevel);

        AudioController audio = AudioController.Instance;
        // The first click turns background music off; while it is off, Play(bg) leaves Music null.
        Click("UI_Quality_Music");
        Assert.False(audio.IsPlayBackAudio);
        audio.Play(SoundID.bg, true);
        Assert.Null(audio.Music);
        // Turning music back on is expected to play the OtherEntrance effect, which shows up as
        // LastEffect.
        Click("UI_Quality_Music");
        Assert.True(audio.IsPlayBackAudio);
        Assert.Equal(SoundID.OtherEntrance, audio.LastEffect);
        Click("UI_Quality_MusicEffect");
        Assert.False(audio.IsPlayPlayerAudio);
        // Turning effects off also clears LastEffect.
        Assert.Null(audio.LastEffect);
        Click("UI_Quality_MusicEffect");
        Assert.True(audio.IsPlayPlayerAudio);

        // About replaces the settings screen, and its close button brings settings back.
        Click("UI_Quality_AboutGame");
        Assert.True(Showing("UI_AboutGame"));
        Assert.False(Showing("UI_Quality"));
        Click("AbountCloseBtn");
        Assert.True(Showing("UI_Quality"));
        Assert.False(Showing("UI_AboutGame"));
    }

    [Fact]
    public void BuyScreenInitialisesTheSdkAndCloses()
    {
        Click("UI_Menu_Buy");
        // The buy screen's Initial button is what sets PaymentSdk.Initialized.
        Click("Initial");
        Assert.True(PaymentSdk.Initialized);
        Click("UI_Buy/CloseButton");
        Assert.False(Showing("UI_Buy"));
        Assert.True(Showing("UI_Menu"));
    }

    /// <summary>
    /// Joins a stat slider's value and increment labels, e.g. "119S -1S" for Interval at level 2.
    /// </summary>
    static string Stat(string slider)
    {
        return Text("UI_SelRole/" + slider + "/ValueLabel") + " " + Text("UI_SelRole/" + slider + "/AddLabel");
    }

    [Fact]
    public void RoleSelectLevelsUpUnlocksWithDiamondsOrTheOfferPreviewsBuysTheOutfitAndUses()
    {
        Click("UI_Menu_Role");
        // Role 1 at level 1 costs 200 coins to level up; after one level 1000 becomes 800 and the
        // next level costs 300.
        Assert.Equal("200", Text("UI_SelRole/LevelCoin"));
        Click("UI_SelRole_BtnLevel");
        Assert.Equal(2, SaveDataManager.getRoleLevel(1));
        Assert.Equal("2", Text("UI_SelRole/CurrentLevel"));
        Assert.Equal("300", Text("UI_SelRole/LevelCoin"));
        Assert.Equal("800", Text("UI_Coin/CoinCount"));
        // At level 2 the stats read Interval 119S, Duration 3.2S, Score and Gold 6%, each with its
        // per-level step.
        Assert.Equal(new[] { "119S -1S", "3.2S +0.2S", "6% +1%", "6% +1%" }, new[] { Stat("Interval"), Stat("Duration"), Stat("Score"), Stat("Gold") });
        Assert.Equal(3.2f, SaveDataManager.GetRoleIDDuration(1), 3);

        // Role 3 is locked and shows a 500 unlock price; selecting the owned role 1 hides the
        // unlock button.
        Click("UI_SelRole_Role3");
        Assert.True(Active("UI_SelRole/UI_SelRole_Unlock"));
        Assert.Equal("500", Text("UI_SelRole/UnlockCoin"));
        Click("UI_SelRole_Role1");
        Assert.False(Active("UI_SelRole/UI_SelRole_Unlock"));
        Click("UI_SelRole_Role2");
        Assert.Equal("300", Text("UI_SelRole/UnlockCoin"));
        // Role 2's 300 price is shown in diamonds, as the pay-type sprite tells.
        Assert.Equal("UI_Menu_Diamond", Get<UISprite>("UI_SelRole/PaytypeSprite").spriteName);

        // 20 diamonds: the 580-diamond offer, answered unpaid
        Click("UI_SelRole_Unlock");
        // The offer is unpaid, so role 2 stays at level 0, which here means locked.
        Assert.True(Showing("UI_TipFrame_Alone"));
        Assert.Equal(0, SaveDataManager.getRoleLevel(2));
        Click("UI_TipFrame_Alone_Ok");
        PaymentSdk.AnswerPaid(true);
        Click("UI_SelRole_Unlock");
        // With payment answered, the same click buys the offer: 20 + 580 gives 600 diamonds, but
        // the role is still locked.
        Assert.Equal("600", Text("UI_Coin/DiamondCount"));
        Assert.Equal(0, SaveDataManager.getRoleLevel(2));
        Click("UI_SelRole_Unlock");
        // The third click pays the 300-diamond price from 600, leaving 300, and unlocks role 2.
        Assert.Equal(1, SaveDataManager.getRoleLevel(2));
        Assert.Equal(300, SaveDataManager.DiamondCount);
        Assert.False(Active("UI_SelRole/UI_SelRole_Unlock"));

        Transform preview = UI_Menu_PreShow.Instance.transform;
        // Change swaps the preview model: the first click shows the robot outfit, the second puts
        // back the default model.
        Click("UI_SelRole_Change");
        Assert.NotNull(preview.FindChild("role_02_joe_robot"));
        Click("UI_SelRole_Change");
        Assert.Null(preview.FindChild("role_02_joe_robot"));
        Assert.NotNull(preview.FindChild("role_02_joe"));

        Click("UI_SelRole_Joe");
        Assert.Equal(2, SaveDataManager.RoleClothers);
        // Use buys the Joe outfit for 100 diamonds (300 to 200), records it as owned and worn,
        // makes role 2 current and returns to the menu.
        Click("UI_SelRole_Use");
        Assert.Equal(1, SaveDataManager.IshasJoeClo);
        Assert.Equal(2, UI_SelRole.IsUserClothers);
        Assert.Equal(200, SaveDataManager.DiamondCount);
        Assert.Equal(2, SaveDataManager.CurrentRoleID);
        Assert.False(Showing("UI_SelRole"));
        Assert.True(Showing("UI_Menu"));
    }

    [Fact]
    public void RoleLevelUpPastTwentyCostsDiamondsAndStopsAtTheCap()
    {
        // Starts one level below the cap of 30 to reach the diamond-priced levels.
        SaveDataManager.setRoleLevel(1, 29);
        Click("UI_Menu_Role");
        // At level 29 the next level costs 70, paid in diamonds; Duration 8.6S fits 3.0S plus 0.2S
        // per level above 1 (level 2 gives 3.2S).
        Assert.Equal("70", Text("UI_SelRole/LevelCoin"));
        Assert.Equal("8.6S +0.2S", Stat("Duration"));
        Assert.Equal("UI_Menu_Diamond", Get<UISprite>("UI_SelRole/RoleLvUpTpye").spriteName);

        // 20 diamonds are too few: the purchase offer, answered unpaid, and no level
        Click("UI_SelRole/UI_SelRole_BtnLevel");
        // 20 diamonds are short of 70, so the level is unchanged and the failed-purchase message
        // is shown.
        Assert.Equal(29, RoleAssetmanager.Instance.GetRoleLevel(1));
        Assert.Equal("充值失败,请重新尝试 !", Text("UI_TipFrame_Alone/Message"));

        SaveDataManager.DiamondCount = 100;
        Click("UI_SelRole/UI_SelRole_BtnLevel");
        // 100 minus 70 leaves 30 diamonds and the coins stay at 1000.
        Assert.Equal(30, SaveDataManager.DiamondCount);
        Assert.Equal(1000, SaveDataManager.CoinCount);
        Assert.Equal("30", Text("UI_SelRole/CurrentLevel"));
        // At level 30 the increments read "--"; Interval 91S and Gold 34% fit 120S minus 1S and 5%
        // plus 1% per level above 1.
        Assert.Equal("91S --", Stat("Interval"));
        Assert.Equal("34% --", Stat("Gold"));
        // At the cap the max sprite and the third star show and the cost label hides.
        Assert.True(Get<UISprite>("UI_SelRole/RoleLvUpMax").gameObject.activeSelf);
        Assert.False(Get<UILabel>("UI_SelRole/LevelCoin").gameObject.activeSelf);
        Assert.True(Get<UISprite>("UI_SelRole/Star3").gameObject.activeSelf);

        Click("UI_SelRole/UI_SelRole_BtnLevel");
        // Another click at the cap changes neither the level nor the diamonds.
        Assert.Equal(30, RoleAssetmanager.Instance.GetRoleLevel(1));
        Assert.Equal(30, SaveDataManager.DiamondCount);
    }

    [Fact]
    public void UsingAnOutfitWithoutTheDiamondsWearsTheDefault()
    {
        // 49 diamonds; the test expects this to be too few for the outfit.
        SaveDataManager.DiamondCount = 49;
        Click("UI_Menu_Role");
        Click("UI_SelRole_Grace");
        Click("UI_SelRole_Grace");
        // After the second click on the same role button, RoleClothers reads 0.
        Assert.Equal(0, SaveDataManager.RoleClothers);
        Click("UI_SelRole_Grace");
        Click("UI_SelRole_Use");
        Assert.Equal(0, SaveDataManager.IshasGraceClo);
        Assert.Equal(0, UI_SelRole.IsUserClothers);
        // Use with too few diamonds keeps the default outfit, spends nothing and shows no prompt,
        // and role 1 stays current.
        Assert.Equal(49, SaveDataManager.DiamondCount);
        Assert.False(Showing("UI_TipFrame_Alone"));
        Assert.Equal(1, SaveDataManager.CurrentRoleID);
    }

    [Fact]
    public void MountsShowDetailsRefuseTheLockedDragonUnlockByPayingAndEquip()
    {
        Click("UI_Menu_Ride");
        Click("Dragon");
        // The dragon reads "absorbs coins while flying", no second skill, and "unlock with 3000
        // coins"; it has three stars.
        Assert.Equal("飞行时吸取金币", Text("UI_Rides/RideSkillOne"));
        Assert.Equal("暂无", Text("UI_Rides/RideSkillTwo"));
        Assert.Equal("3000金币解锁", Text("UI_Rides/UnlockProgress"));
        Assert.NotEqual("", Text("UI_Rides/RideDetails"));
        Assert.True(Active("UI_Rides/StarCount/Star3"));
        Assert.False(Active("UI_Rides/StarCount/Star4"));

        Click("UseButton");
        // Using a locked mount shows a prompt and keeps mount 1 equipped.
        Assert.True(Showing("UI_TipFrame"));
        Assert.Equal(1, SaveDataManager.CurrentRideID);
        Click("UI_TipFrame_No");
        Click("UnLockButton");
        Assert.True(Showing("UI_TipFrame_Alone"));
        // With 1000 coins the unlock is refused and the label still reads "unlock".
        Assert.Equal("解锁", Text("UI_Rides/IsUnlock"));
        Click("UI_TipFrame_Alone_Ok");

        SaveDataManager.CoinCount = 5000;
        Click("UnLockButton");
        Assert.Equal("已解锁", Text("UI_Rides/IsUnlock"));
        // With 5000 coins the unlock costs 3000, leaving 2000, and the label reads "unlocked".
        Assert.Equal("2000", Text("UI_Coin/CoinCount"));
        Click("UseButton");
        Assert.Equal(2, SaveDataManager.CurrentRideID);
        // Equipping moves the CurrentSel marker from the balloon to the dragon.
        Assert.True(Active("UI_Rides/Dragon/CurrentSel"));
        Assert.False(Active("UI_Rides/Balloon/CurrentSel"));

        Click("Balloon");
        Assert.Equal("暂无", Text("UI_Rides/RideSkillOne"));
        Assert.False(Active("UI_Rides/StarCount/Star2"));
        // back in the menu; the screen reopens on the equipped mount
        Click("ReturnButton");
        Assert.True(Showing("UI_Menu"));
        Click("UI_Menu_Ride");
        // Reopening the screen highlights and details the equipped dragon, not the balloon that
        // was last clicked.
        Assert.True(Active("UI_Rides/Dragon/Yellow"));
        Assert.False(Active("UI_Rides/Balloon/Yellow"));
        Assert.Equal("飞行时吸取金币", Text("UI_Rides/RideSkillOne"));
    }

    [Fact]
    public void RoleGiftReturnsAndBuysAndUnlocksOnlyWhenPaid()
    {
        Click("UI_Menu_Gift");
        // Before role 2 is unlocked, the gift shows the ZZG sprite.
        Assert.Equal("UI_RoleGift_ZZG", Get<UISprite>("UI_RoleGift/RoleContent").spriteName);
        Click("UI_RoleGift_ReturnBtn");
        Assert.False(Showing("UI_RoleGift"));
        Click("UI_Menu_Gift");
        Click("UI_RoleGift_BuyBtn");
        // Buying closes the gift; unpaid, it only shows the tip, and role 2 stays locked.
        Assert.False(Showing("UI_RoleGift"));
        Assert.True(Showing("UI_TipFrame_Alone"));
        Assert.Equal(0, SaveDataManager.getRoleLevel(2));
        Click("UI_TipFrame_Alone_Ok");

        PaymentSdk.AnswerPaid(true);
        Click("UI_Menu_Gift");
        Click("UI_RoleGift_BuyBtn");
        // Paid, the buy unlocks role 2 without a tip, and the gift then switches to the MXY
        // sprite.
        Assert.Equal(1, SaveDataManager.getRoleLevel(2));
        Assert.False(Showing("UI_TipFrame_Alone"));
        Click("UI_Menu_Gift");
        Assert.Equal("UI_RoleGift_MXY", Get<UISprite>("UI_RoleGift/RoleContent").spriteName);
        Click("UI_RoleGift_ReturnBtn");
    }
}
