/*
 * Plays whole runs through the GameTest helpers: StartRun begins a run, and WaitFor steps the game
 * until a condition holds or its time limit passes. The tests read the run's state from
 * GameFlow.Instance.OneTurnData, the player's state and the shared singletons. Place spawns level
 * objects at a set offset from the player, and Die uses an Organ6 trap one unit ahead.
 * DeclineToResults takes a death through to the results screen. Tests that check segment order or
 * music set Random.seed = 3 before starting, so the segments stream in the same order.
 */
using System.Linq;
using GameCommon;
using UnityEngine;
using Xunit;
using PS = PlayerState;

/// <summary>The run: GameFlow from UI_Ready_Go, segments, level objects, pickups, traps, triggers, revives, boss stage, results.</summary>
public class RunTests : GameTest
{
    /// <summary>
    /// The current run's counters: meters, score, coins and the copper, silver and monster tallies.
    /// </summary>
    static TurnData Run { get { return GameFlow.Instance.OneTurnData; } }
    /// <summary>
    /// The as-cast gives null if the registered endless state is not a G_EndlessMode.
    /// </summary>
    static G_EndlessMode Endless { get { return GameFlow.Instance.GetState((long)GameState.EndlessMode) as G_EndlessMode; } }
    static float Z { get { return Player.transform.position.z; } }
    /// <summary>
    /// Checks Player for null first, so after the run ends and the player is removed it returns
    /// false.
    /// </summary>
    static bool Is(PS s) { return Player != null && PlayerState == (long)s; }
    static bool In(GameState s) { return GameFlow.Instance.CurrentState == (long)s; }

    /// <summary>
    /// Lists the loaded segments sorted by z as "name@z", e.g. "scene_shanlin_02@60"; consecutive
    /// segments sit 60 apart.
    /// </summary>
    static string[] Roots()
    {
        return Object.FindObjectsOfType<SceneRoot>().OrderBy(r => r.transform.position.z).Select(r => r.ResName + "@" + r.transform.position.z).ToArray();
    }

    /// <summary>The level object the data puts at world z.</summary>
    static ScenceInteractItem At(float z)
    {
        // First throws if no level object sits exactly at that z.
        return Object.FindObjectsOfType<ScenceInteractItem>().First(i => i.worldPos.z == z);
    }

    static ScenceInteractItem Place(InteractItemType type, float ahead, float up = 0.5f)
    {
        // Places the item ahead of the player along z, by default 0.5 above its feet.
        return ScenceInteractObjectManager.Instance.CreatItem(type, Player.transform.position + new Vector3(0, up, ahead));
    }

    static void Die()
    {
        // One unit ahead, the trap is expected to kill within a second.
        Place(InteractItemType.Organ6, 1);
        Assert.True(WaitFor(() => Is(PS.eDead), 1));
    }

    [Fact]
    public void GoStartsAnEndlessRunThatStreamsSegmentsAndShowsTheDistance()
    {
        Random.seed = 3;
        StartRun();
        // The run starts with the player between z 15 and 15.5 and three segments at 0, 60 and
        // 120.
        Assert.InRange(Z, 15, 15.5f);
        Assert.Equal(new[] { "scene_shanlin_01@0", "scene_shanlin_02@60", "scene_haibian_02@120" }, Roots());
        int most = 0;
        Assert.True(WaitFor(() =>
        {
            // Records the largest cache count seen while waiting for the segment at 180 to stream
            // in; it is expected to peak at 3.
            most = System.Math.Max(most, SceneAssetManager.Instance.GetCacheCount(SceneData.SceneType.Endless));
            return Roots().Contains("scene_haibian_01@180");
        }, 80));
        Assert.Equal(3, most);
        // Once the segment at 180 arrives, the one at 0 has been dropped, so three remain.
        Assert.Equal(new[] { "scene_shanlin_02@60", "scene_haibian_02@120", "scene_haibian_01@180" }, Roots());
        Assert.True(Run.meters > 100);
        Assert.Equal(Run.meters.ToString(), Text("UI_Main/Distance"));
    }

    [Fact]
    public void LevelObjectsLoadWithinTwelveAheadAndGoMoreThanTenBehind()
    {
        StartRun();
        // The data places a scene trigger at z 25 and a magnet at z 38.
        ScenceInteractItem trigger = At(25), magnet = At(38);
        Assert.True(WaitFor(() => trigger.InnerData.type == InteractItemType.SceneConvertTrigger, 0.5f));
        // The magnet is still an empty item at this point, because it lies more than 12 ahead of
        // the player.
        Assert.Equal(InteractItemType.InteractItem_Null, magnet.InnerData.type);
        Assert.True(WaitFor(() => magnet.InnerData.type == InteractItemType.InteractItemType_Magnetize, 10));
        // The magnet loads when the player reaches about z 26, i.e. 38 minus 12.
        Assert.InRange(Z, 26, 26.3f);
        // Unity's == reports a destroyed object as null; the trigger at 25 goes once the player
        // passes about 35, more than 10 behind it.
        Assert.True(WaitFor(() => trigger == null, 10));
        Assert.InRange(Z, 35, 35.3f);
    }

    [Fact]
    public void EachCoinKindCountsAsG_BaseModeSaysAndScoresRewardPoints()
    {
        StartRun();
        int p = RewardAssetManager.Instance.CurrentScore();
        WaitFor(() => Z > 30, 10);   // copper at 27, silver at 29
        // Copper and silver have their own tallies and add nothing to coins.
        Assert.Equal(new[] { 1, 1, 0 }, new[] { Run.copperCoins, Run.silverCoins, Run.coins });
        WaitFor(() => Z > 34, 10);   // 1 coin at 31, 100 coins at 33
        Assert.Equal(101, Run.coins);
        WaitFor(() => Z > 36, 10);   // 20 coins at 35
        Assert.Equal(121, Run.coins);
        // Five pickups (at 27, 29, 31, 33 and 35) score p points each, whatever their coin value.
        Assert.Equal(5 * p, Run.score);
        Assert.Equal(Run.score.ToString(), Text("UI_Main/Points"));
    }

    [Fact]
    public void MonsterStompedFromAboveBouncesAndPaysButKillsFromTheSide()
    {
        StartRun();
        int p = RewardAssetManager.Instance.CurrentScore();
        // Placed 0.3 ahead and 0.3 lower, so the player lands on top: the stomp counts the monster
        // and bounces into jump.
        ScenceInteractItem monster = Place(InteractItemType.InteractItemType_Monster, 0.3f, -0.3f);
        Assert.True(WaitFor(() => Run.monsters == 1, 0.2f));
        Assert.True(Is(PS.eJump_1));
        // The stomp drops one coin and removes the monster.
        Assert.True(WaitFor(() => Run.coins == 1 && monster == null, 1));
        Assert.Equal(2 * p, Run.score);   // the stomp's points and its coin's
        Assert.Equal(Run.score.ToString(), Text("UI_Main/Points"));
        Assert.True(WaitFor(() => Is(PS.eRun), 2));
        // A monster at the player's height is hit from the side, which kills the player and leaves
        // the monster count at 1.
        Place(InteractItemType.InteractItemType_Monster, 1);
        Assert.True(WaitFor(() => Is(PS.eDead), 1));
        Assert.Equal(1, Run.monsters);
        DeclineToResults();
        Assert.Equal((2 * p).ToString(), Text("UI_Balance/Score"));
    }

    [Fact]
    public void Organ31KillsThroughTheGoldShield()
    {
        StartRun();
        Place(InteractItemType.InteractItemType_Shield, 1);
        // The shield sets the endless state's invincible flag, yet Organ31 still kills.
        Assert.True(WaitFor(() => Endless.invincible, 1));
        Place(InteractItemType.Organ31, 1);
        Assert.True(WaitFor(() => Is(PS.eDead), 1));
    }

    [Fact]
    public void SpringCarriesThePlayerAlongItsPathThenFallsAndRuns()
    {
        StartRun();
        Assert.True(WaitFor(() => Is(PS.eJumpFly), 20));
        // The spring flight is set to last 0.5, but the test expects the player to fall when the
        // path ends, before that time is up.
        Assert.Equal(0.5f, (Player.GetState((long)PS.eJumpFly) as P_JumpFlyState).jumpTime);
        float top = 0, flown = 0;
        Assert.True(WaitFor(() => { top = System.Math.Max(top, Player.transform.position.y); flown += Loop.Delta; return !Is(PS.eJumpFly); }, 1));
        Assert.True(Is(PS.eFall));
        Assert.True(flown < 0.45f);   // falls where the path ends, before jumpTime runs out
        Assert.InRange(top, 2, 2.5f);   // the path's middle point, 2 above the spring at y 0.5
        Assert.True(WaitFor(() => Is(PS.eRun), 1));
        // After landing the player runs again between z 55.5 and 57.
        Assert.InRange(Z, 55.5f, 57);
    }

    [Fact]
    public void WaterCartSlowsARunnerInItsLaneAndSteppingOffRestoresSpeed()
    {
        StartRun();
        // Moves the player 2 to the right, into the water cart's lane.
        Player.transform.position += Vector3.right * 2;   // the cart's lane
        PawnControl pawn = Player.PawnContorl;
        Assert.True(WaitFor(() => pawn.moveSpeed != 3, 20));
        // The cart sets a negative speed, so the player moves backwards, which the check on Z
        // below confirms.
        Assert.Equal(-0.7f, pawn.moveSpeed);
        float z = Z;
        // Speed returns to the normal 3 once the player is off the cart.
        Assert.True(WaitFor(() => pawn.moveSpeed == 3, 1));
        Assert.True(Z < z);
    }

    [Fact]
    public void SceneChangeTriggersPlayForestThenBeachMusic()
    {
        Random.seed = 3;
        StartRun();
        Assert.Equal(SoundID.bg, AudioController.Instance.Music);
        // The first scene trigger switches from the bg music to the forest music while the first
        // segment is still current.
        Assert.True(WaitFor(() => AudioController.Instance.Music == SoundID.MoveToForest, 5));
        Assert.Equal("scene_shanlin_01", SceneAssetManager.Instance.SceneRootNow.ResName);
        Assert.True(WaitFor(() => AudioController.Instance.Music == SoundID.MoveToBeach, 70));
        Assert.Equal("scene_haibian_01", SceneAssetManager.Instance.SceneRootNow.ResName);
        // The beach music starts on entering haibian_01, just past its start at z 180.
        Assert.InRange(Z, 181, 183);
    }

    [Fact]
    public void DeathWithoutItemsEndsOnResultsAndBanksTheRun()
    {
        // Set below this run's score so that the run's score is expected to become the new high
        // score.
        SaveDataManager.HighScore = 30;
        StartRun();
        WaitFor(() => Z > 36, 10);
        Die();
        DeclineToResults();
        Assert.True(In(GameState.RunEnd));
        // After the results the player, pets and segments are all gone.
        Assert.Null(GameFlow.Instance.LocalPlayerObj);
        Assert.Empty(Object.FindObjectsOfType<PetBehaviour>());
        Assert.Empty(Roots());
        string score = (5 * RewardAssetManager.Instance.CurrentScore()).ToString();
        Assert.Equal(new[] { score, Run.meters.ToString(), score, "121" },
            new[] { Text("UI_Balance/Score"), Text("UI_Balance/Meter"), Text("UI_Balance/HighScore"), Text("UI_Balance/Coin") });
        // The run's 121 coins are added to the starting 1000.
        Assert.Equal(1121, SaveDataManager.CoinCount);
        Assert.Equal(score, SaveDataManager.HighScore.ToString());
        Click("MenuButton");
        Assert.True(Showing("UI_Coin"));
        Assert.Equal("1121", Text("UI_Coin/CoinCount"));
    }

    [Fact]
    public void GhostOfferIsMadeOncePerRunAndAgainNextRun()
    {
        SaveDataManager.GhostDrugProCount = 2;
        StartRun();
        Die();
        Assert.True(WaitFor(() => Showing("UI_ActionPro"), 2));
        // Uses the ghost drug; the wait lets its effect pass before the next death.
        Click("GhostDrug");
        Host.Wait(6);
        Die();
        // The second death in the same run skips the ghost offer and goes to the diamond revive
        // prompt, with one drug left.
        Assert.True(WaitFor(() => Showing("UI_TipFrame"), 2));
        Assert.Equal(1, SaveDataManager.GhostDrugProCount);
        DeclineToResults();
        Click("AgainButton");
        Click("UI_Ready_Go");
        Assert.True(WaitFor(() => Is(PS.eRun), 5));
        Die();
        // A new run offers the ghost drug again.
        Assert.True(WaitFor(() => Showing("UI_ActionPro"), 2));
    }

    [Fact]
    public void WithGhostAndRelayBothAreOfferedAndOnlyTheChosenIsSpent()
    {
        SaveDataManager.GhostDrugProCount = 1;
        SaveDataManager.RolerelayProCount = 1;
        StartRun();
        Die();
        Assert.True(WaitFor(() => Showing("UI_ActionPro"), 2));
        // With both items the prompt shows both; choosing the relay spends only the relay.
        Assert.True(Get<UISprite>("UI_ActionPro/GhostDrug").gameObject.activeInHierarchy);
        Click("ActionRelay");
        Assert.True(WaitFor(() => Is(PS.eRun), 3));
        Assert.Equal(new[] { 1, 0 }, new[] { SaveDataManager.GhostDrugProCount, SaveDataManager.RolerelayProCount });
    }

    [Fact]
    public void TwentyDiamondsReviveAndWhenShortTheUnpaidOfferEndsTheRun()
    {
        StartRun();
        Die();
        Assert.True(WaitFor(() => Showing("UI_TipFrame"), 2));
        Click("UI_TipFrame_Yes");
        // Reviving costs all 20 diamonds and gives the player a shield.
        Assert.Equal(0, SaveDataManager.DiamondCount);
        Assert.True(WaitFor(() => Is(PS.eRun), 3));
        Assert.NotNull(Player.GetComponent<ShieldControl>());
        Host.Wait(5);
        Die();
        // With no diamonds left, the second death offers the Revive gift; buying it unpaid ends
        // the run.
        Assert.True(WaitFor(() => Showing("UI_Gift"), 2));
        Assert.Equal("Revive", Text("UI_Gift/GiftName"));
        Click("UI_Gift_Buy");
        DeclineToResults();
        Assert.Equal(0, SaveDataManager.DiamondCount);
    }

    [Fact]
    public void APetThatRevivesDoesSoOnceARun()
    {
        // Places pet 2 in the first slot; the test expects it to revive the player on the first
        // death, with no diamonds involved.
        PlayerPrefs.SetInt("PetIDInPos1", 2);
        SaveDataManager.DiamondCount = 0;
        StartRun();
        Die();
        Assert.True(WaitFor(() => Is(PS.eRun), 5));
        Assert.False(Showing("UI_Gift"));
        Host.Wait(5);
        Die();
        // The pet does not revive a second time in the run, so the gift is offered.
        Assert.True(WaitFor(() => Showing("UI_Gift"), 2));
    }

    [Fact]
    public void StartSprintIsOfferedAndTheMagnetSpentAtStart()
    {
        SaveDataManager.StartAddSpeedProCount = 1;
        SaveDataManager.MagentProoCount = 1;
        StartRun();
        // The magnet is spent automatically at the start, and the sprint is offered instead.
        Assert.True(Player.GetComponent<MagnetControl>().globalGame);
        Assert.Equal(0, SaveDataManager.MagentProoCount);
        Assert.True(Showing("UI_ActionPro"));
        Click("StartSprint");
        Assert.NotNull(Player.GetComponent<StartSprintControl>());
        Assert.Equal(0, SaveDataManager.StartAddSpeedProCount);
        Host.Wait(0.1f);
        // Sprinting doubles the normal speed of 3 to 6 and makes the player invincible.
        Assert.Equal(6, Player.PawnContorl.moveSpeed);
        Assert.True(Endless.invincible);
    }

    [Fact]
    public void SprintOfferLeftToRunOutKeepsTheItem()
    {
        SaveDataManager.StartAddSpeedProCount = 1;
        StartRun();
        Assert.True(Showing("UI_ActionPro"));
        // Left alone, the prompt closes within 8 seconds without sprinting and the item is kept.
        Assert.True(WaitFor(() => !Showing("UI_ActionPro"), 8));
        Assert.Null(Player.GetComponent<StartSprintControl>());
        Assert.Equal(1, SaveDataManager.StartAddSpeedProCount);
        Assert.Equal(3, Player.PawnContorl.moveSpeed);
    }

    [Fact]
    public void PortalLeadsToTheBossWhomPetsFightOnCopperCoinsThenBackToEndless()
    {
        StartRun();
        Assert.True(WaitFor(() => In(GameState.BossMode) && Player.FightingBoss != null, 20));
        BossBehaviour boss = Player.FightingBoss;
        // The boss stage places the player at height 3000, with the first pet 1 up and 0.5 behind.
        Assert.Equal(3000, Player.transform.position.y);
        Assert.Equal(Player.transform.position + new Vector3(0, 1, -0.5f), Player.FollowPets[0].transform.position);
        int copper = Run.copperCoins;
        Assert.True(WaitFor(() => Run.copperCoins > copper, 3));
        // After the first new copper coin the boss's hp reads 4.
        Assert.Equal(4, boss.hp);
        Assert.True(WaitFor(() => In(GameState.EndlessMode), 10));
        Assert.True(boss == null);
        // The boss is destroyed and the run resumes in endless mode between z 58 and 60.
        Assert.InRange(Z, 58, 60);
    }

    [Fact]
    public void WithoutPetsTheBossStageEndsAfterFifteenSeconds()
    {
        PlayerPrefs.SetInt("PetIDInPos1", 0);
        StartRun();
        Assert.True(WaitFor(() => In(GameState.BossMode) && Player.FightingBoss != null, 20));
        // With no pets the stage is still on at 14 seconds and ends by about 15.5.
        Host.Wait(14);
        Assert.True(In(GameState.BossMode));
        Assert.True(WaitFor(() => In(GameState.EndlessMode), 1.5f));
    }

    [Fact]
    public void ResultsAgainStartsAFreshRunAndMenuGoesHome()
    {
        SaveDataManager.HighScore = 999;
        StartRun();
        WaitFor(() => Z > 36, 10);
        Die();
        DeclineToResults();
        // 999 is higher than this run's score, so it is kept.
        Assert.Equal("999", Text("UI_Balance/HighScore"));
        Click("AgainButton");
        Assert.True(Showing("UI_Ready") && Showing("UI_Coin") && !Showing("UI_Balance"));
        Assert.True(In(GameState.Start));
        // Again returns to the start state with no level objects left.
        Assert.Empty(Object.FindObjectsOfType<ScenceInteractItem>());
        Click("UI_Ready_Go");
        Assert.True(WaitFor(() => Is(PS.eRun), 5));
        // The new run starts with zeroed counters and the same first three segments.
        Assert.Equal(new[] { 0, 0, 0 }, new[] { Run.meters, Run.score, Run.coins });
        Assert.Equal("0", Text("UI_Main/Distance"));
        Assert.Equal(new[] { "scene_shanlin_01@0", "scene_shanlin_02@60", "scene_haibian_02@120" }, Roots());
        Assert.True(WaitFor(() => At(25).InnerData.type == InteractItemType.SceneConvertTrigger, 0.5f));
        Die();
        DeclineToResults();
        Click("MenuButton");
        // Menu goes back to the menu in the start state.
        Assert.True(Showing("UI_Menu") && In(GameState.Start));
        Assert.False(Showing("UI_Balance") || Showing("UI_Ready"));
    }
}
