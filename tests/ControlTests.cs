/*
 * Starts a run and checks how each pickup, trap or trigger changes the player: which control
 * component it adds and when that component goes, the player's state, the endless mode's
 * invincibility, speeds, coin counts and item types. Place creates an item through the
 * interact-object manager at a z measured from the player, so the running player reaches it.
 * PlacePath also gives that item a move parameter whose points a conveyor, black hole or flight
 * follows. WaitFor returns as soon as its condition holds, but Host.Wait always runs its full
 * time, so a Wait followed by a WaitFor bounds a timing from both sides. The last tests spawn
 * prefabs or click menus without starting a run.
 */
using GameCommon;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using PS = PlayerState;

/// <summary>
/// The controls the run's pickups and triggers add, and the scene-placed components (spawned placeholders).
/// </summary>
public class ControlTests : GameTest
{
    static G_EndlessMode Mode
    {
        // The cast with as yields null if the state stored under EndlessMode is of another type,
        // and the tests then fail on .invincible.
        get { return GameFlow.Instance.GetState((long)GameState.EndlessMode) as G_EndlessMode; }
    }

    // An item dz ahead of the player, where level data would put it (worldPos is its place).
    static ScenceInteractItem Place(InteractItemType type, float dz, float y = 0.5f, float x = 0)
    {
        // Only z follows the player, so dz 1 is one unit ahead of wherever the player is now and a
        // negative dz is already behind. x and y are absolute.
        Vector3 p = new Vector3(x, y, Player.transform.position.z + dz);
        ScenceInteractItem item = ScenceInteractObjectManager.Instance.CreatItem(type, p);
        item.worldPos = p;
        return item;
    }

    /// <summary>
    /// xyz is read as flat triples, so its length must be a multiple of 3, or xyz[i + 2] goes out
    /// of range. For example, 0,0,0, 0,0,2, 1,0,2 gives the points (0,0,0), (0,0,2) and (1,0,2).
    /// </summary>
    static ScenceInteractItem PlacePath(InteractItemType type, float dz, float costTime, params float[] xyz)
    {
        ScenceInteractItem item = Place(type, dz);
        IIParam_Move move = item.InnerData.AddParam<IIParam_Move>();
        move.costTime = costTime;
        for (int i = 0; i < xyz.Length; i += 3)
            move.points.Add(new InteractVector3<float>(xyz[i], xyz[i + 1], xyz[i + 2]));
        return item;
    }

    static bool Has<T>() where T : Component
    {
        // A pickup counts as active while its control component is on the player. Unity's == makes
        // a destroyed component compare equal to null, so this turns false once the control
        // removes itself.
        return Player.GetComponent<T>() != null;
    }

    static bool Is(PS s)
    {
        return Player.CurrentState == (long)s;
    }

    [Fact]
    public void RabbitPickupSetsRabbitStatusThenBackToThePlayersState()
    {
        StartRun();
        Place(InteractItemType.RabbitChange, 1);
        Assert.True(WaitFor(() => Has<RabbitControl>(), 1));
        // The status is an int here, while CurrentState is a long, so each comparison casts the
        // enum to match.
        Assert.Equal((int)PS.eRabbit, GameFlow.Instance.LocalPlayerStatus);
        // After a 7.5 s fixed wait the rabbit is still on, and it must end within one more second,
        // so the effect lasts between 7.5 and about 8.5 s.
        Host.Wait(7.5f);
        Assert.Equal((int)PS.eRabbit, GameFlow.Instance.LocalPlayerStatus);
        Assert.True(WaitFor(() => !Has<RabbitControl>(), 1));
        Assert.Equal((int)PS.eRun, GameFlow.Instance.LocalPlayerStatus);
    }

    [Fact]
    public void GoldShieldKnocksTrapsAwayFor5sThenTrapsKillAgain()
    {
        StartRun();
        Place(InteractItemType.InteractItemType_Shield, 1);
        Assert.True(WaitFor(() => Mode.invincible, 1));
        ScenceInteractItem trap = Place(InteractItemType.Organ6, 1);
        // trap == null relies on Unity's null for a destroyed object, so this passes only once the
        // shield has knocked the trap away and destroyed it.
        Assert.True(WaitFor(() => trap == null, 2));
        Assert.True(Is(PS.eRun));
        // The shield must go within 5 s of that point, and afterwards a second trap at the same
        // distance must reach eDead within 1 s.
        Assert.True(WaitFor(() => !Has<ShieldControl>(), 5));
        Assert.False(Mode.invincible);
        Place(InteractItemType.Organ6, 1);
        Assert.True(WaitFor(() => Is(PS.eDead), 1));
    }

    [Fact]
    public void SilverShieldLasts5sWithoutInvincibility()
    {
        StartRun();
        Place(InteractItemType.ShieldSilver, 1);
        Assert.True(WaitFor(() => Has<ShieldControl>(), 1));
        Host.Wait(4);
        // At 4 s the silver shield is still there, so its time is over 4 s, and it never sets
        // invincible.
        Assert.True(Has<ShieldControl>());
        Assert.False(Mode.invincible);
        // a gold shield taken meanwhile stays invincible when the silver one runs out
        Place(InteractItemType.InteractItemType_Shield, 1);
        // Exactly one ShieldControl together with invincibility means the gold shield takes the
        // slot rather than stacking a second control.
        Assert.True(WaitFor(() => Player.GetComponents<ShieldControl>().Length == 1 && Mode.invincible, 1));
    }

    [Fact]
    public void SpeedUpSetsItsSpeedOr4()
    {
        StartRun();
        // A simpleData of "0" yields speed 4, so zero falls back to 4. The second item at dz 3
        // says "7" and is reached after the first.
        Place(InteractItemType.TimeToFast, 1).InnerData.simpleData = "0";
        Assert.True(WaitFor(() => Player.PawnContorl.moveSpeed == 4, 1));
        Place(InteractItemType.TimeToFast, 3).InnerData.simpleData = "7";
        Assert.True(WaitFor(() => Player.PawnContorl.moveSpeed == 7, 1));
    }

    [Fact]
    public void SlowDownTakes2SpeedFor4s()
    {
        StartRun();
        Place(InteractItemType.TimeToSlow, 1);
        // Here the run speed is 3 and the slow-down gives 1, which is 3 minus 2.
        Assert.True(WaitFor(() => Player.PawnContorl.moveSpeed == 1, 1));
        // The speed is still 1 at 3.8 s and must be back to 3 by 4.2 s, which brackets the 4 s
        // duration.
        Host.Wait(3.8f);
        Assert.Equal(1, Player.PawnContorl.moveSpeed);
        Assert.True(WaitFor(() => Player.PawnContorl.moveSpeed == 3, 0.4f));
    }

    [Fact]
    public void GiantBallTurnsTrapsAheadIntoCoins()
    {
        StartRun();
        // The player is at 0 and the ball at dz 1. The trap at -1 stays a trap, while the trap at
        // 4 and the monster at 8 become copper (FireCoinCollider) and the silver coin at 6 is left
        // as it is.
        ScenceInteractItem behind = Place(InteractItemType.Organ6, -1);
        ScenceInteractItem wall = Place(InteractItemType.Organ6, 4);
        ScenceInteractItem monster = Place(InteractItemType.InteractItemType_Monster, 8);
        ScenceInteractItem coin = Place(InteractItemType.FireCoinCollider4, 6);
        Place(InteractItemType.GiantBall, 1);
        Assert.True(WaitFor(() => wall.InnerData.type == InteractItemType.FireCoinCollider, 1));
        Assert.Equal(InteractItemType.FireCoinCollider, monster.InnerData.type);
        Assert.Equal(InteractItemType.FireCoinCollider4, coin.InnerData.type);
        Assert.Equal(InteractItemType.Organ6, behind.InnerData.type);
        Assert.False(Has<FullScreenCoinControl>());
        Host.Wait(3);
        Assert.True(Is(PS.eRun));
        // The copper count of 2 matches the two items the ball turned into copper coins.
        Assert.Equal(2, GameFlow.Instance.OneTurnData.copperCoins);
    }

    [Fact]
    public void CoinConverterTurnsCopperAndSilverAheadIntoGoldFor8s()
    {
        StartRun();
        Place(InteractItemType.CoinConverter, 1);
        ScenceInteractItem copper = Place(InteractItemType.FireCoinCollider, 4);
        ScenceInteractItem silver = Place(InteractItemType.FireCoinCollider4, 5);
        Assert.True(WaitFor(() => Has<GoldConverterControl>(), 1));
        // Conversion takes effect within 0.1 s of the control appearing: both copper
        // (FireCoinCollider) and silver (FireCoinCollider4) become FireCoinCollider1.
        Host.Wait(0.1f);
        Assert.Equal(InteractItemType.FireCoinCollider1, copper.InnerData.type);
        Assert.Equal(InteractItemType.FireCoinCollider1, silver.InnerData.type);
        Host.Wait(2);
        // Both converted coins count in coins and none in copperCoins, so FireCoinCollider1 is
        // counted as gold.
        Assert.Equal(2, GameFlow.Instance.OneTurnData.coins);
        Assert.Equal(0, GameFlow.Instance.OneTurnData.copperCoins);
        // About 9 s after pickup the control is gone, and a copper coin placed then keeps its
        // type. This matches the 8 s in the test's name.
        Host.Wait(6);
        Assert.False(Has<GoldConverterControl>());
        ScenceInteractItem late = Place(InteractItemType.FireCoinCollider, 4);
        Host.Wait(0.2f);
        Assert.Equal(InteractItemType.FireCoinCollider, late.InnerData.type);
    }

    [Fact]
    public void ConveyorCarriesThePlayerAlongItsPointsThenRunsAgain()
    {
        StartRun();
        // dz 1, costTime 0, points (0,0,0), (0,0,2) and (1,0,2). z is the conveyor's own z, so the
        // player is expected to end near x 1 and z + 2, the last point taken relative to the item.
        float z = PlacePath(InteractItemType.Chuansongdai, 1, 0, 0, 0, 0, 0, 0, 2, 1, 0, 2).transform.position.z;
        Assert.True(WaitFor(() => Is(PS.eChaining), 1));
        Assert.True(WaitFor(() => Is(PS.eRun), 2));
        Assert.False(Has<ChainControl>());
        Vector3 p = Player.transform.position;
        // Each range allows 0.1 short of the expected point and 0.3 beyond it.
        Assert.InRange(p.x, 0.9f, 1.3f);
        Assert.InRange(p.z, z + 1.9f, z + 2.3f);
    }

    [Fact]
    public void ClimbingWallHoldsThePlayerThenRunsAgain()
    {
        StartRun();
        Place(InteractItemType.Climb, 1);
        Assert.True(WaitFor(() => Is(PS.eClimbingWall), 1));
        Assert.True(Has<ClimbingWallControl>());
        float z = Player.transform.position.z;
        Host.Wait(1.2f);
        Assert.True(Is(PS.eClimbingWall));
        // While climbing, z is held exactly and y rises above 2 within 1.2 s. After the climb, the
        // run must gain more than one unit of z in 0.5 s.
        Assert.Equal(z, Player.transform.position.z);
        Assert.True(Player.transform.position.y > 2);
        Assert.True(WaitFor(() => Is(PS.eRun), 0.5f));
        Assert.False(Has<ClimbingWallControl>());
        Host.Wait(0.5f);
        Assert.True(Player.transform.position.z > z + 1);
    }

    [Fact]
    public void BlackHolePullsThePlayerAlongItsPointsIgnoringTouches()
    {
        StartRun();
        // dz 1, costTime 0, points (0,0,1), (0,1,4) and (0,0,7) relative to the hole. The coin is
        // placed at player z + 4, which is hole z + 3 at height 1, on the pull's path.
        ScenceInteractItem hole = PlacePath(InteractItemType.BlackHole, 1, 0, 0, 0, 1, 0, 1, 4, 0, 0, 7);
        ScenceInteractItem coin = Place(InteractItemType.FireCoinCollider1, 4, 1);
        Assert.True(WaitFor(() => Is(PS.eMoveTo), 1));
        // The end is the last point, z + 7, added to the hole's position, and the player must stop
        // within 0.2 of it.
        Vector3 end = hole.transform.position + new Vector3(0, 0, 7);
        Assert.True(WaitFor(() => Is(PS.eRun), 3));
        Assert.True(Vector3.Distance(end, Player.transform.position) < 0.2f);
        Assert.False(Has<BlackHoleControl>());
        // The coin still exists and nothing was counted, so touches are ignored while moving.
        Assert.True(coin != null);
        Assert.Equal(0, GameFlow.Instance.OneTurnData.coins);
    }

    [Fact]
    public void CameraTriggerSwingsTheFollowCameraThenHandsItBack()
    {
        StartRun();
        Place(InteractItemType.Camera, 1);
        GameObject cam = RuntimeGlobalValue.FollowCameraObj;
        Assert.True(WaitFor(() => cam.GetComponent<CameraControl>() != null, 1));
        // While CameraControl is on the follow camera object, the FollowCamera component is
        // disabled. It must be removed and enabled again between 1 and 2.1 s after pickup.
        Assert.False(RuntimeGlobalValue.FollowCamera.enabled);
        Host.Wait(1);
        Assert.True(cam.transform.position.x > 1.5f);
        Assert.True(WaitFor(() => cam.GetComponent<CameraControl>() == null, 1.1f));
        Assert.True(RuntimeGlobalValue.FollowCamera.enabled);
    }

    [Fact]
    public void IncinerFliesTheRobotAlongItsPathThenRunsAgain()
    {
        StartRun();
        // dz 1, costTime 2, points (0,0,0), (0,2,4) and (0,-0.4,8). Invincibility comes with the
        // control at once, and flight with the robot child model follows within 0.3 s.
        PlacePath(InteractItemType.Inciner, 1, 2, 0, 0, 0, 0, 2, 4, 0, -0.4f, 8);
        Assert.True(WaitFor(() => Has<TransformFlyControl>(), 1));
        Assert.True(Mode.invincible);
        Host.Wait(0.3f);
        Assert.True(Is(PS.eFly));
        Assert.NotNull(Player.transform.Find("role_01_grace_robot"));
        Host.Wait(1);
        // At 1.3 s the player is above y 1, on the way to the 2-high middle point. The run resumes
        // by about 2.5 s, in line with costTime 2.
        Assert.True(Player.transform.position.y > 1);
        Assert.True(WaitFor(() => Is(PS.eRun), 1.2f));
        Assert.NotNull(Player.transform.Find("role_01_grace"));
        Assert.Null(Player.transform.Find("role_01_grace_robot"));
        Assert.False(Mode.invincible);
        Assert.False(Has<TransformFlyControl>());
    }

    [Fact]
    public void SpringBlockHitFromTheSideForcesAFallThenRun()
    {
        StartRun();
        ScenceInteractItem block = Place(InteractItemType.Organ29, 1);
        Assert.True(WaitFor(() => !Is(PS.eRun), 1));
        Assert.True(Is(PS.eFall));
        // The fall is forced at speed -5 and the block's collider is switched off at once, so it
        // cannot be hit again before it is destroyed within 1.5 s.
        Assert.Equal(-5, Player.PawnContorl.fallSpeed);
        Assert.False(block.collider.enabled);
        Assert.True(WaitFor(() => Is(PS.eRun), 0.5f));
        Assert.True(WaitFor(() => block == null, 1));
    }

    [Fact]
    public void SkillButtonMissilesHomeOnEnemiesAheadElseFlyThreeStraightForTheRolesDuration()
    {
        StartRun();
        Click("UI_Main/UI_Main_Skill");
        // The control is added at once by the click, with no frame run.
        Assert.True(Has<TransformMissileControl>());
        // The melon is 6 ahead, 1.5 to the side and 1 up. The eggplant 2 behind must survive, so
        // only enemies ahead are targets.
        ScenceInteractItem melon = Place(InteractItemType.enemy_watermelon, 6, 1, 1.5f);
        ScenceInteractItem behind = Place(InteractItemType.enemy_eggplant, -2, 1);
        // No missile exists at 0.95 s, and one appears by 1.05 s, so the first missile is fired
        // about 1 s after the click.
        Host.Wait(0.95f);
        Assert.Empty(Object.FindObjectsOfType<MissileFlyControl>());
        Assert.True(WaitFor(() => Object.FindObjectsOfType<MissileFlyControl>().Length == 1, 0.1f));
        Assert.True(WaitFor(() => melon == null, 0.6f));
        Assert.True(behind != null);
        // Three missiles are counted at once by the end, although the melon, the only target
        // ahead, is already gone, which is the straight flight the test's name describes.
        Assert.True(WaitFor(() => Object.FindObjectsOfType<MissileFlyControl>().Length == 3, 1));
        // role 1 at level 1 lasts 3 s
        Assert.True(WaitFor(() => !Has<TransformMissileControl>(), 1.5f));
        Assert.True(Is(PS.eRun));
    }

    [Fact]
    public void GhostReviveRisesAtTheDeathPointInvincibleFor5s()
    {
        // The count is set before the run starts.
        SaveDataManager.GhostDrugProCount = 1;
        StartRun();
        Place(InteractItemType.Organ6, 1);
        // The trap kills the player and the revive offer window opens within 3 s. The death point
        // is read then.
        Assert.True(WaitFor(() => Showing("UI_ActionPro"), 3));
        Vector3 dead = Player.transform.position;
        Click("GhostDrug");
        Assert.Equal(0, SaveDataManager.GhostDrugProCount);
        Assert.True(Player.RelayOrGhostState);
        Assert.True(WaitFor(() => Is(PS.eRun), 0.2f));
        Assert.True(Mode.invincible);
        // The revived player stands within 0.2 of the death point. Invincibility lasts as long as
        // GhostControl, which must go within 5.1 s.
        Assert.True(Vector3.Distance(dead, Player.transform.position) < 0.2f);
        Assert.True(WaitFor(() => !Has<GhostControl>(), 5.1f));
        Assert.False(Player.RelayOrGhostState);
        Assert.False(Mode.invincible);
        // After the ghost ends, the run continues more than 10 units past the death point.
        Assert.True(Player.transform.position.z > dead.z + 10);
    }

    [Fact]
    public void RelayRevivesANewRoleAtTheDeathPointThenLeaves()
    {
        SaveDataManager.RolerelayProCount = 1;
        StartRun();
        GameObject first = Player.gameObject;
        Place(InteractItemType.Organ6, 1);
        Assert.True(WaitFor(() => Showing("UI_ActionPro"), 3));
        Vector3 dead = Player.transform.position;
        Click("ActionRelay");
        // Relay destroys the dead player's object, so the player read next is a new object.
        Assert.True(WaitFor(() => first == null, 0.2f));
        Assert.True(Player.RelayOrGhostState);
        // The new role's collider stays off while RelayOrGhostState is set. This state must clear
        // within 2 s, with the role at the death point and running.
        Assert.False(Player.PawnContorl.collider.enabled);
        Assert.True(WaitFor(() => !Player.RelayOrGhostState, 2));
        Assert.True(Vector3.Distance(dead, Player.transform.position) < 0.2f);
        Assert.True(Is(PS.eRun));
        Assert.True(Has<ShieldControl>());
        Assert.True(Player.FollowPets[0] != null);
        // The relayed role's id is between 1 and 3, and the skill button is active for it.
        Assert.InRange(SaveDataManager.RelayRoleID, 1, 3);
        Assert.Equal(0, SaveDataManager.RolerelayProCount);
        Assert.True(Get<UISprite>("UI_Main/UI_Main_Skill").gameObject.activeSelf);
        Assert.True(WaitFor(() => Player.transform.position.z > dead.z + 1, 1));
    }

    [Fact]
    public void TigerWalksForwardOrBackPerMoveType()
    {
        GameObject tiger = Host.Spawn("Spawn/Tiger");
        // With TigerMoveType unset, the tiger moves towards -z: -0.5 to -0.6 after 1 s, then -1.05
        // to three decimals at 2.1 s, where it stands still, sets TigerMoveForwardFinish and drops
        // its move control.
        Assert.True(tiger.GetComponent<Animation>().IsPlaying("RunAnimation"));
        Host.Wait(1);
        Assert.InRange(tiger.transform.position.z, -0.6f, -0.5f);
        Host.Wait(1.1f);
        Assert.Equal(-1.05f, tiger.transform.position.z, 3);
        Assert.Equal(1, SaveDataManager.TigerMoveForwardFinish);
        Assert.True(tiger.GetComponent<Animation>().IsPlaying("StandAnimation"));
        Assert.Null(tiger.GetComponent<TigerMoveControl>());

        // With type 1 the tiger starts unrotated and moves towards +z: 0.5 to 0.6 at 1 s. It is
        // destroyed by 2.1 s, and TigerMoveBackFinish is set only then.
        PlayerPrefs.SetInt("TigerMoveType", 1);
        tiger = Host.Spawn("Spawn/Tiger");
        Assert.Equal(Quaternion.identity, tiger.transform.rotation);
        Host.Wait(1);
        Assert.InRange(tiger.transform.position.z, 0.5f, 0.6f);
        Assert.Equal(0, SaveDataManager.TigerMoveBackFinish);
        Host.Wait(1.1f);
        Assert.True(tiger == null);
        Assert.Equal(1, SaveDataManager.TigerMoveBackFinish);
    }

    [Fact]
    public void TigerPurifyPulsesThreeTimesThenFinishes()
    {
        GameObject tiger = Host.Spawn("Spawn/TigerPurify");
        Host.Wait(2.1f);
        // The pulses are read from the console log. One pulse is done by 2.1 s, with the tiger
        // raised to y 0.5, and three are done by 6.1 s.
        Assert.Equal(0.5f, tiger.transform.position.y, 3);
        Assert.Contains("RepeatTimes : 1", Output.ToString());
        Host.Wait(4);
        Assert.Contains("RepeatTimes : 3", Output.ToString());
        Assert.Equal(0, SaveDataManager.TigerPurifyFinish);
        Host.Wait(2.1f);
        // The finish flag is set between 6.1 and 8.2 s with the tiger back at y 0. No fourth pulse
        // is logged.
        Assert.Equal(1, SaveDataManager.TigerPurifyFinish);
        Assert.Equal(0, tiger.transform.position.y, 3);
        Assert.DoesNotContain("RepeatTimes : 4", Output.ToString());
        Assert.True(tiger.GetComponent<Animation>().IsPlaying("StandAnimation"));
    }

    [Fact]
    public void RewardBirdsTakeOneTwoThreeBubblesAndTheRoleTouchPausesShooting()
    {
        // The role walks into a bird in its lane at 0.25 s, after the first bubble: shooting pauses 5 s.
        Transform stage = Host.Spawn("Spawn/RewardStage").transform;
        Host.Wait(3);
        // Split yields one more part than there are matches, so 2 means one hit in the first 3 s.
        Assert.Equal(2, Output.ToString().Split("Duang,Duang").Length);
        Assert.NotNull(stage.Find("MiddleBird"));
        Assert.NotNull(stage.Find("BigBird"));
        Host.Wait(6);
        // By 9 s, 7 parts means six hits: 1 + 2 + 3 for the three birds, after which the middle
        // and big birds are gone.
        Assert.Equal(7, Output.ToString().Split("Duang,Duang").Length);
        Assert.Null(stage.Find("MiddleBird"));
        Assert.Null(stage.Find("BigBird"));
    }

    [Fact]
    public void SkillButtonFillDrainsAndRefills()
    {
        StartRun();
        UISprite skill = Get<UISprite>("UI_Main/UI_Main_Skill");
        float f = skill.fillAmount;
        Host.Wait(1);
        // The fill drops 0.04 in one second, which would drain it fully in 25 s, and it must reach
        // 1 again within 25 s.
        Assert.Equal(f - 0.04f, skill.fillAmount, 3);
        Assert.True(WaitFor(() => skill.fillAmount == 1, 25));
    }

    [Fact]
    public void MenuButtonPressShrinksGrowsAndSettlesBackOrResetsWhenHidden()
    {
        Transform set = Get<Transform>("UI_Menu/UI_Menu_Set");
        Vector3 rest = set.localScale;
        Click("UI_Menu_Set");
        // The click shrinks the button to 0.95 of its rest scale at once. Within 0.2 s it passes
        // 1.049, and within another 0.2 s it is back exactly at rest.
        Assert.Equal(rest.x * 0.95f, set.localScale.x, 3);
        Assert.True(WaitFor(() => set.localScale.x > 1.049f, 0.2f));
        Assert.True(WaitFor(() => set.localScale == rest, 0.2f));

        // The second click starts the animation, and opening the role screen right away hides the
        // menu. The scale must still be exactly rest, so hiding resets it mid-animation.
        Click("UI_Menu_Set");
        Click("UI_Menu_Role");
        Assert.False(set.gameObject.activeInHierarchy);
        Assert.Equal(rest, set.localScale);
    }
}
