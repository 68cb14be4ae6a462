/*
 * Handles what the local player touches during a run, as the shared base for game-flow states.
 * Enter and Exit each start a coroutine on the GameFlow owner, so subclasses change transitions by
 * overriding OnEnterTransition and OnExitTransition. The collision handlers switch on the touched
 * item's InnerData.type and act through the protected pb player, which a derived mode must assign;
 * OnMeetTrap and OnTriggerSomething return early when it is unset. Results go into
 * GameFlow.Instance.OneTurnData, task-progress events, sounds and effects, or controller
 * components added to the player or the item. The invincible flag links two handlers: the Inciner
 * trigger sets it and OnMeetTrap reads it.
 */
using UnityEngine;
using System.Collections;
using GameCommon;

public class G_BaseMode : FSMState<GameFlow>
{
    /// <summary>
    /// Where the player is placed when the mode begins; Reset puts it at the origin, and a derived
    /// mode may move it, as the boss mode does with a point 3000 units up.
    /// </summary>
    protected Vector3 startPos = Vector3.zero;
    public Vector3 StartPosition
    {
        get { return startPos; }
        set
        {
            startPos = value;
        }
    }
    /// <summary>
    /// Player that every collision handler acts on; it is null here until a derived mode assigns
    /// it, for example in its Enter.
    /// </summary>
    protected PlayerBehaviour pb = null;

    /// <summary>
    /// Derived modes add loaded segment lengths here and compare the total with overrunDistance to
    /// decide when to stream more scenery.
    /// </summary>
    public float totalDistance = 0;
    public float overrunDistance = 0;
    /// <summary>
    /// OnMeetTrap switches to its lenient branch while this is true.
    /// </summary>
    public bool invincible = false; //关卡是否处在无敌模式

    public G_BaseMode(long id)
        : base(id)
    {
        // Reset is virtual, so this call already runs a derived override, before the derived
        // constructor body has run.
        Reset();
    }

    /// <summary>
    /// Restores the start position and both distance counters; derived modes call it again on Enter
    /// so each visit starts from zero.
    /// </summary>
    public virtual void Reset()
    {
        startPos = Vector3.zero;
        totalDistance = 0;
        overrunDistance = 0;
    }

    public override void Enter(GameFlow owner)
    {
        // The transition runs as a coroutine on the owner, so Enter returns at once while the
        // transition goes on over later frames; setup in an override does not wait for it.
        owner.StartCoroutine(OnEnterTransition(owner));
    }

    public override void Run(GameFlow owner)
    {

    }

    public override void Exit(GameFlow owner)
    {
        owner.StartCoroutine(OnExitTransition(owner));
    }

    public virtual IEnumerator OnEnterTransition(GameFlow owner)
    {
        yield return null;
    }

    public virtual IEnumerator OnExitTransition(GameFlow owner)
    {
        yield return null;
    }

    #region 吃到物品
    /// <summary>
    /// Handles a collected coin or pickup. The first chain picks the counter, sound and task event
    /// for the type, then every item gets the pickup effect and is destroyed. Coin types also award
    /// the reward manager's current score.
    /// </summary>
    public void OnGetPoint(ScenceInteractItem item)
    {
        // For a plain copper coin during a boss fight, the first non-null follower pet attacks:
        // with pets [null, A, B] only A attacks, once per coin.
        if (item.InnerData.type == InteractItemType.FireCoinCollider)
        {
            if (GameFlow.Instance.CurrentState == (long)GameState.BossMode && pb.FightingBoss)
            {
                for (int i = 0; i < pb.FollowPets.Length; ++i)
                {
                    if (pb.FollowPets[i])
                    {
                        pb.FollowPets[i].Attack(pb);
                        break;
                    }
                }
            }

            GameFlow.Instance.OneTurnData.copperCoins++;
            AudioController.Instance.Play(SoundID.CopperPoint01);
        }
        else if (item.InnerData.type == InteractItemType.FireCoinCollider4)
        {
            GameFlow.Instance.OneTurnData.silverCoins++;
            AudioController.Instance.Play(SoundID.SilverPoint01);
        }
        else if (item.InnerData.type == InteractItemType.FireCoinCollider1)
        {
            // The 1, 100 and 20 variants add that many coins and report the same amount as GetCoin
            // task progress.
            GameFlow.Instance.OneTurnData.AddCoin(1);
            AudioController.Instance.Play(SoundID.Eat);
            GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.GetCoin, 1);
        }
        else if (item.InnerData.type == InteractItemType.FireCoinCollider2)
        {
            GameFlow.Instance.OneTurnData.AddCoin(100);
            AudioController.Instance.Play(SoundID.Eat);
            GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.GetCoin, 100);
        }
        else if (item.InnerData.type == InteractItemType.FireCoinCollider3)
        {
            GameFlow.Instance.OneTurnData.AddCoin(20);
            AudioController.Instance.Play(SoundID.Eat);
            GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.GetCoin, 20);
        }
        else if (item.InnerData.type == InteractItemType.NewPetDebris)
        {
            // Pet fragments only raise a counter and task progress; unlike the final fallback,
            // they play no sound.
            GameFlow.Instance.OneTurnData.petDebris++;
            GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.GetPetDebris, 1);
        }
        else
            AudioController.Instance.Play(SoundID.EatItems);

        // Every branch, unknown types included, reaches this effect; the callback hands the
        // spawned effect back to be destroyed after 0.5 seconds.
        EffectAssetManager.CreateEffect("paoku_eat_jinbi_effect_01_all", item.transform.position, o =>
        {
            EffectAssetManager.DestroyEffect(o, 0.5f);
        });

        // Only the five coin types award points; both paths destroy the item, so a touched
        // collectible is removed either way.
        if (item.InnerData.type == InteractItemType.FireCoinCollider || item.InnerData.type == InteractItemType.FireCoinCollider4 ||
   item.InnerData.type == InteractItemType.FireCoinCollider1 || item.InnerData.type == InteractItemType.FireCoinCollider2 ||
   item.InnerData.type == InteractItemType.FireCoinCollider3)
        {
            // The score is read at pickup time, so each coin is worth what the reward manager
            // reports at that moment, and the same value feeds task progress and pb.EatCoin.
            int p = RewardAssetManager.Instance.CurrentScore();
            GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.GetPoints, p);
            pb.EatCoin(item, p);
            Object.Destroy(item.gameObject);
        }
        else
            Object.Destroy(item.gameObject);
    }

    /// <summary>
    /// Stomp reward: the player bounces, the kill is counted, the monster is knocked away, and a
    /// one-coin item spawned at its position flies to the player before the current score is shown
    /// and reported.
    /// </summary>
    void OnTreadMonster(ScenceInteractItem item)
    {
        pb.SetState(PlayerBehaviour.State_Jump);
        GameFlow.Instance.OneTurnData.monsters++;
        PathMoveControl.FlyOff(item.gameObject, true);
        ScenceInteractItem newitem = ScenceInteractObjectManager.Instance.CreatItem(InteractItemType.FireCoinCollider1, item.gameObject.transform.position, -1);
        FlyObjControl foc = newitem.gameObject.AddComponent<FlyObjControl>();
        foc.FlyCoinMove(pb.gameObject.transform, 0.1f);
        GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.KillMonster, 1);
        int p = RewardAssetManager.Instance.CurrentScore();
        UIManager.UIEventNotify(UIEventType.ShowPoints, p);
        GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.GetPoints, p);
    }


    /// <summary>
    /// Resolves contact with a hazard. Invincible runs are handled first and return; otherwise
    /// monsters depend on the contact side, a few organ types have their own responses, and any
    /// other type kills the player.
    /// </summary>
    public void OnMeetTrap(ScenceInteractItem item)
    {
        if (!pb)
            return;

        if (invincible)
        {
            // Organ31 kills even while invincible. A monster can still be stomped for a reward, and
            // every other trap is just knocked away.
            if (item.InnerData.type == InteractItemType.Organ31)
            {
                pb.Dead();
            }
            else if (item.InnerData.type == InteractItemType.Organ35)
            {
                // Organ35 passes false to FlyOff, unlike the other knock-aways in this method.
                PathMoveControl.FlyOff(item.gameObject, false);
            }
            else if (item.InnerData.type == InteractItemType.InteractItemType_Monster)
            {
                if (item.touchSide == ScenceInteractItem.TouchSide.Up)
                    OnTreadMonster(item);
                else
                    PathMoveControl.FlyOff(item.gameObject, true);
            }
            else
            {
                PathMoveControl.FlyOff(item.gameObject, true);
            }
            return;
        }

        // Outside invincibility only contact from above is safe: touchSide Up stomps the monster,
        // and any other side kills.
        if (item.InnerData.type == InteractItemType.InteractItemType_Monster)
        {
            if (item.touchSide == ScenceInteractItem.TouchSide.Up)
                OnTreadMonster(item);
            else
                pb.Dead();
        }
        else if (item.InnerData.type == InteractItemType.Organ6)
        {
            // Organ6 records InFireCircle task progress and then kills.
            GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.InFireCircle, 1);
            pb.Dead();
        }
        else if (item.InnerData.type == InteractItemType.Organ29)
        {
            // Organ29: from above the player jumps; from any other side the player takes the hit
            // state, with the effect raised 0.3 units. Either way it reports TouchHuangBlock and
            // the block is knocked away.
            if (item.touchSide == ScenceInteractItem.TouchSide.Up)
            {
                EffectAssetManager.CreateEffect("organ_03_tanhuang_effect", pb.transform.position, o =>
                {
                    EffectAssetManager.DestroyEffect(o, 1f);
                });
                GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.TouchHuangBlock, 1);
                pb.SetState(PlayerBehaviour.State_Jump);
            }
            else
            {
                EffectAssetManager.CreateEffect("organ_03_tanhuang_effect", pb.transform.position + Vector3.up * 0.3f,
                    o =>
                    {
                        EffectAssetManager.DestroyEffect(o, 1f);
                    });
                GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.TouchHuangBlock, 1);

                pb.SetState(PlayerBehaviour.State_HitOrgan);
            }
            PathMoveControl.FlyOff(item.gameObject, true);
        }
        else if (item.InnerData.type == InteractItemType.Organ30)
        {
            // Organ30 spawns a random item at its own position, driven by an added
            // RandomBlockControl, before the block is knocked away; the player takes the hit state
            // but survives.
            ScenceInteractItem newitem = ScenceInteractObjectManager.Instance.CreateRandomItem(item.gameObject.transform.position);
            newitem.gameObject.AddComponent<RandomBlockControl>();
            EffectAssetManager.CreateEffect("organ_03_tanhuang_effect", pb.transform.position + Vector3.up * 0.1f, o =>
            {
                EffectAssetManager.DestroyEffect(o, 1f);
            });
            pb.SetState(PlayerBehaviour.State_HitOrgan);
            PathMoveControl.FlyOff(item.gameObject, true);
        }
        else
        {
            // Any trap type not listed above is lethal.
            pb.Dead();
        }
    }

    /// <summary>
    /// Handles non-lethal triggers. Nothing happens without a player, or while the player's current
    /// state is State_PathMoveLock.
    /// </summary>
    public void OnTriggerSomething(ScenceInteractItem item)
    {
        if (!pb)
            return;

        if (pb.CurrentState == PlayerBehaviour.State_PathMoveLock)
            return;

        if (item.InnerData.type == InteractItemType.JumpThreeSprings)
        {
            EffectAssetManager.CreateEffect("organ_03_tanhuang_effect", pb.transform.position, o =>
            {
                o.transform.rotation = item.transform.rotation;
                EffectAssetManager.DestroyEffect(o, 1f);
            });
            // The spring's animation is optional and plays only if one is found under the item.
            Animation spritsAni = Helper.GetComponentInChildren<Animation>(item.gameObject, false);
            if (spritsAni)
                spritsAni.Play();

            // With move data, the jump state's duration is set to the path's costTime before the
            // state is entered. A PathMoveControl then carries the player at speed 22 along the
            // item's points, converted to world space, and switches to Falling at the end. Without
            // move data the player goes to State_InAir_At0.
            IIParam_Move moveParam = item.InnerData.GetParam<IIParam_Move>();
            if (moveParam != null)
            {
                (pb.GetState(PlayerBehaviour.State_Jump2) as P_JumpFlyState).jumpTime = moveParam.costTime;
                pb.SetState(PlayerBehaviour.State_Jump2);
                pb.gameObject.AddComponent<PathMoveControl>().MoveWorldBySpeed(22, Helper.ToWorldPoints(item.transform, Helper.ToUnityVector3List(moveParam.points)), () =>
                    {
                        pb.SetState(PlayerBehaviour.State_Falling);
                    }, false);
            }
            else
            {
                pb.SetState(PlayerBehaviour.State_InAir_At0);
            }

            AudioController.Instance.Play(SoundID.Spring);
        }
        else if (item.InnerData.type == InteractItemType.Inciner)
        {
            // Inciner turns on invincibility and flies the player along its path over costTime
            // seconds; the empty callback means nothing runs on arrival. The item is destroyed
            // whether or not move data exists.
            invincible = true;
            IIParam_Move moveParam = item.InnerData.GetParam<IIParam_Move>();
            if (moveParam != null)
            {
                pb.gameObject.AddComponent<TransformFlyControl>().MoveInWorldSpace(moveParam.costTime, Helper.ToWorldPoints(item.transform, Helper.ToUnityVector3List(moveParam.points)), () =>
                {

                }, false);
            }
            Object.Destroy(item.gameObject);
            GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.GetFireCollider, 1);
        }
        else if (item.InnerData.type == InteractItemType.Gravity)
        {
            // Gravity triggers do nothing in this handler.
            return;
        }
        else if (item.InnerData.type == InteractItemType.Climb)
        {
            pb.gameObject.AddComponent<ClimbingWallControl>().Begin(item);
        }
        else if (item.InnerData.type == InteractItemType.BlackHole)
        {
            IIParam_Move moveParam = item.InnerData.GetParam<IIParam_Move>();
            // The GetComponent check keeps a second BlackHoleControl from being added while one is
            // attached, so repeated contacts start only one ride.
            if (moveParam != null && pb.gameObject.GetComponent<BlackHoleControl>() == null)
            {
                pb.gameObject.AddComponent<BlackHoleControl>().Begin(Helper.ToWorldPoints(item.transform, Helper.ToUnityVector3List(moveParam.points)));
            }
        }
        else if (item.InnerData.type == InteractItemType.Chuansongdai)
        {
            IIParam_Move moveParam = item.InnerData.GetParam<IIParam_Move>();
            // The same single-controller guard applies to the chain, but its sound plays on every
            // contact.
            if (moveParam != null && pb.gameObject.GetComponent<ChainControl>() == null)
            {
                pb.gameObject.AddComponent<ChainControl>().Begin(Helper.ToWorldPoints(item.transform, Helper.ToUnityVector3List(moveParam.points)));
            }
            AudioController.Instance.Play(SoundID.Chain);
        }
        else if (item.InnerData.type == InteractItemType.InteractItemType_Trans)
        {
            // Transports and Dudai are skipped while pb.RelayOrGhostState is set; the Dudai item
            // is destroyed before that check, so it is used up either way.
            if (pb.RelayOrGhostState)
                return;
            item.GetComponent<TransportControl>().InitTransport();
            GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.EnterTransport, 1);
        }
        else if (item.InnerData.type == InteractItemType.Dudai)
        {
            Object.Destroy(item.gameObject);
            if (pb.RelayOrGhostState)
                return;
            GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.EnterDudai, 1);
            AudioController.Instance.Play(SoundID.Dudai);
        }
        else if (item.InnerData.type == InteractItemType.SceneConvertTrigger)
        {
            // The skybox changes only if a follow camera exists. Ambient music is picked by a
            // substring of the segment's resource name ("haibian" or "shanlin", else none). The
            // segment is then marked current and Enter_New_Scene is broadcast with its name.
            if (RuntimeGlobalValue.FollowCameraObj != null)
            {
                RuntimeGlobalValue.FollowCameraObj.GetComponent<Skybox>().material = item.sRoot.SkyMaterial;
            }

            string rName = item.sRoot.ResName;
            if (rName.Contains("haibian"))
                AudioController.Instance.Play(SoundID.MoveToBeach, true);
            else if (rName.Contains("shanlin"))
                AudioController.Instance.Play(SoundID.MoveToForest, true);

            SceneAssetManager.Instance.SceneRootNow = item.sRoot;
            GlobalEvent.Instance.Notify("Enter_New_Scene", item.sRoot.ResName);
        }
        else if (item.InnerData.type == InteractItemType.InteractItemType_Watercart)
        {
            // Watercarts and ponds come in pairs: entering calls the On method here, and leaving
            // calls the matching Out method in OutTriggerSomething.
            if (item.GetComponent<WatercartControl>())
            {
                item.GetComponent<WatercartControl>().OnStepCart();
            }
        }
        else if (item.InnerData.type == InteractItemType.InteractItemType_Pond)
        {
            if (item.GetComponent<PondingControl>())
            {
                item.GetComponent<PondingControl>().OnStepWater();
            }
        }
        else if (item.InnerData.type == InteractItemType.Camera)
        {
            // Each camera trigger contact adds a new CameraControl to the follow camera object.
            RuntimeGlobalValue.FollowCameraObj.AddComponent<CameraControl>().Begin(item);
        }
    }

    /// <summary>
    /// Applies a power-up. The pickup effect plays first for every item, then the type decides
    /// which controller is added to the player. Each listed type destroys the item, while an
    /// unlisted type only gets the effect.
    /// </summary>
    public void OnGetItem(ScenceInteractItem item)
    {
        EffectAssetManager.CreateEffect("paoku_eat_daoju_effect_01", item.transform.position, o =>
        {
            EffectAssetManager.DestroyEffect(o, 1f);
        });

        if (item.InnerData.type == InteractItemType.InteractItemType_Magnetize)
        {
            pb.gameObject.AddComponent<MagnetControl>();
            Object.Destroy(item.gameObject);
            GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.GetMagnet, 1);
        }
        else if (item.InnerData.type == InteractItemType.RabbitChange)
        {
            // Rabbit change also records the player status on GameFlow before RabbitControl is
            // attached.
            GameFlow.Instance.LocalPlayerStatus = (int)PlayerState.eRabbit;
            pb.gameObject.AddComponent<RabbitControl>();
            GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.GetTianSiLang, 1);
            Object.Destroy(item.gameObject);
        }
        else if (item.InnerData.type == InteractItemType.InteractItemType_Shield)
        {
            // Both shield types use ShieldControl and are told apart by ControlType; only the
            // silver one reports task progress.
            pb.gameObject.AddComponent<ShieldControl>().ControlType = InteractItemType.InteractItemType_Shield;
            Object.Destroy(item.gameObject);
        }
        else if (item.InnerData.type == InteractItemType.ShieldSilver)
        {
            pb.gameObject.AddComponent<ShieldControl>().ControlType = InteractItemType.ShieldSilver;
            GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.GetShieldSilver, 1);
            Object.Destroy(item.gameObject);
        }
        else if (item.InnerData.type == InteractItemType.TimeToFast)
        {
            Object.Destroy(item.gameObject);
            // During fast travel the boost is temporary: speed rises by 12 with the camera in
            // turbo, and a one-second timer takes the same 12 back, so each pickup removes only
            // its own share.
            if (pb.CurrentState == PlayerBehaviour.State_TravelFast)
            {
                var travelState = pb.GetState(PlayerBehaviour.State_TravelFast) as P_TravelTimeState;
                travelState.speed += 12;
                RuntimeGlobalValue.FollowCamera.targetTurboMode = true;
                CustomerUpdateMono.Instance.SetTimer(1.0f, () =>
                {
                    travelState.speed -= 12;
                    RuntimeGlobalValue.FollowCamera.targetTurboMode = false;
                });
            }
            else
            {
                // Outside fast travel simpleData gives the speed, and 0 means 4: "0" yields
                // MoveDefault(4) and "6" yields MoveDefault(6). float.Parse throws if the text is
                // not a number.
                var speed = float.Parse(item.InnerData.simpleData);
                speed = speed == 0 ? 4 : speed;
                pb.PawnContorl.MoveDefault(speed);
                UIManager.UIEventNotify(UIEventType.ShowLogoEffect, "加速前进");
            }
        }
        else if (item.InnerData.type == InteractItemType.TimeToSlow)
        {
            Object.Destroy(item.gameObject);

            // Slow-down lowers moveSpeed by 2 for four seconds; the timer adds back exactly 2, so
            // stacked pickups each restore their own part.
            pb.PawnContorl.moveSpeed -= 2;
            CustomerUpdateMono.Instance.SetTimer(4f, () =>
            {
                pb.PawnContorl.moveSpeed += 2;
            });
        }
        else if (item.InnerData.type == InteractItemType.GiantBall)
        {
            pb.gameObject.AddComponent<FullScreenCoinControl>();
            Object.Destroy(item.gameObject);
        }
        else if (item.InnerData.type == InteractItemType.CoinConverter)
        {
            pb.gameObject.AddComponent<GoldConverterControl>();
            Object.Destroy(item.gameObject);
            GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.GetElixir, 1);
        }
        else if (item.InnerData.type == InteractItemType.PetCard)
        {
            //pet card
            Object.Destroy(item.gameObject);
        }
    }

    #endregion

    #region 出碰撞触发器

    /// <summary>
    /// Only watercarts and ponds react to the player leaving a trigger, and only when the item
    /// carries the matching control.
    /// </summary>
    public void OutTriggerSomething(ScenceInteractItem item)
    {
        if (item.InnerData.type == InteractItemType.InteractItemType_Watercart)
        {
            if (item.GetComponent<WatercartControl>())
            {
                item.GetComponent<WatercartControl>().OutStepCart();
            }
        }
        else if (item.InnerData.type == InteractItemType.InteractItemType_Pond)
        {
            if (item.GetComponent<PondingControl>())
            {
                item.GetComponent<PondingControl>().OutStepWater();
            }
        }
    }

    #endregion
}
