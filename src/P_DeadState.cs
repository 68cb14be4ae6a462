/*
 * Handles the local player's death. Enter sorts the ghost-drug and relay item counts into one of
 * four offer flags, plays the death effect and starts one of two coroutines. OnDeadRevive revives
 * at once with no cost. OnDead tries, in order, a pet revive, the item prompts, a diamond or gift
 * revive, and otherwise switches the game to RunEnd. Every revive path goes through OnRevive,
 * which finds a ground point with raycasts, and SetPlayerPos, which moves the player and camera
 * there and returns the unit to RUN. UI callbacks and UpdateCoin report their results through the
 * shared buyRevive flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class P_DeadState : P_BaseState
{
    /// <summary>
    /// After Enter exactly one of these four flags is true, so OnDead runs at most one of its three
    /// prompt blocks.
    /// </summary>
    private bool showGhost = false;
    private bool showRelay = false;
    private bool both = false;
    private bool none = false;
    /// <summary>
    /// This is static so the static UpdateCoin callback can set it. OnDead clears it before asking
    /// and reads it only after the dialogs close.
    /// </summary>
    private static bool buyRevive = false;
    /// <summary>
    /// This is set from the local player's position in Enter and read again after the death delay.
    /// OnRevive may zero its x during the wide search.
    /// </summary>
    Vector3 deadPos;
    Vector3 revivePos;//复活点
    public P_DeadState(long id)
    : base(id)
    {
    }
    public override void Enter(UnitBehaviour owner)
    {
        base.Enter(owner);
        // A bought revive sends StartCDProgress later to resume the cooldown display.
        UIManager.UIEventNotify(UIEventType.StopCDProgress, null);
        JavaCommunication.Instance.OnTDEvent("死亡应对", "死亡应对", "死亡数");
        // The four conditions below cover every pair of counts once. For example, 2 ghost drugs
        // with 0 relays gives showGhost, 1 and 1 gives both, and 0 and 0 gives none.
        if (SaveDataManager.GhostDrugProCount > 0 && SaveDataManager.RolerelayProCount <= 0)
        {
            showGhost = true;
            showRelay = false;
            none = false;
            both = false;
        }
        if (SaveDataManager.RolerelayProCount > 0 && SaveDataManager.GhostDrugProCount <= 0)
        {
            showRelay = true;
            showGhost = false;
            none = false;
            both = false;
        }

        if (SaveDataManager.GhostDrugProCount > 0 && SaveDataManager.RolerelayProCount > 0)
        {
            both = true;
            none = false;
            showGhost = false;
            showRelay = false;
        }

        if (SaveDataManager.GhostDrugProCount <= 0 && SaveDataManager.RolerelayProCount <= 0)
        {
            none = true;
            both = false;
            showGhost = false;
            showRelay = false;
        }
        // A ghost effect still active from an earlier revive is removed before the death sequence
        // starts.
        if (owner.transform.gameObject.GetComponent<GhostControl>())
        {
            GhostControl ghost = owner.transform.gameObject.GetComponent<GhostControl>();
            Object.Destroy(ghost);
        }
        // The position comes from GameFlow's local player object, not from owner.
        deadPos = GameFlow.Instance.LocalPlayerObj.transform.position;
        EffectAssetManager.CreateEffect("juese_sw_effect", deadPos, (GameObject o) =>
        {
            EffectAssetManager.DestroyEffect(o, 0.5f);
        });
        // Clearing the target stops the camera from tracking the body during the death sequence.
        RuntimeGlobalValue.FollowCamera.lookAtTarget = null;
        owner.PawnContorl.Stop();
        owner.AnimStats.DeadAnimation();
        AudioController.Instance.Play(GameCommon.SoundID.SE021, false);
        // When StartSprintControl is present the component is removed and the player revives
        // automatically, with no prompt and no cost.
        if (owner.transform.gameObject.GetComponent<StartSprintControl>())
        {
            Object.Destroy(owner.transform.gameObject.GetComponent<StartSprintControl>());
            owner.StartCoroutine(this.OnDeadRevive(owner));
        }
        else
        {
            // Role 101 gets one free revive per run. The flag is set to 1 here, and OnDead sets it
            // back to 0 only when the run ends without a revive.
            if (SaveDataManager.CurrentRoleID == 101 && SaveDataManager.FitRobotRivive == 0)
            {

                none = true;
                both = false;
                showGhost = false;
                showRelay = false;
                SaveDataManager.FitRobotRivive = 1;
                owner.StartCoroutine(this.OnDeadRevive(owner));
            }
            else
            {
                owner.StartCoroutine(this.OnDead(owner));
            }
        }

    }
    /// <summary>
    /// Automatic revive: it replays the death effect and sound, waits 1.5 s, locks movement, takes
    /// the death position again and removes the sprint control. It then plays the revive sound and
    /// calls OnRevive.
    /// </summary>
    IEnumerator OnDeadRevive(UnitBehaviour owner)
    {
        EffectAssetManager.CreateEffect("juese_sw_effect", deadPos, (GameObject o) =>
        {
            EffectAssetManager.DestroyEffect(o, 0.5f);
        });
        RuntimeGlobalValue.FollowCamera.lookAtTarget = null;
        owner.PawnContorl.Stop();
        owner.AnimStats.DeadAnimation();
        AudioController.Instance.Play(GameCommon.SoundID.SE021, false);
        yield return new WaitForSeconds(1.5f);
        owner.PawnContorl.enablePawnMove = false;
        deadPos = GameFlow.Instance.LocalPlayerObj.transform.position;
        Object.Destroy(owner.transform.gameObject.GetComponent<StartSprintControl>());
        AudioController.Instance.Play(GameCommon.SoundID.SE020, false);
        this.OnRevive(owner);
    }
    /// <summary>
    /// Full death flow. Any step that revives ends the coroutine with yield break, and later steps
    /// run only when earlier ones give no revive. The final fallback ends the run.
    /// </summary>
    IEnumerator OnDead(UnitBehaviour owner)
    {
        EffectAssetManager.CreateEffect("juese_sw_effect", deadPos, (GameObject o) =>
        {
            EffectAssetManager.DestroyEffect(o, 0.5f);
        });
        RuntimeGlobalValue.FollowCamera.lookAtTarget = null;
        owner.PawnContorl.Stop();
        owner.AnimStats.DeadAnimation();
        AudioController.Instance.Play(GameCommon.SoundID.SE021, false);
        // The 1.5 s wait lets the death animation play before any pet check or prompt. Movement
        // stays disabled from here until SetPlayerPos turns it back on.
        yield return new WaitForSeconds(1.5f);
        owner.PawnContorl.enablePawnMove = false;
        deadPos = GameFlow.Instance.LocalPlayerObj.transform.position;
        if (owner.transform.gameObject.GetComponent<GhostControl>())
        {
            Object.Destroy(owner.transform.gameObject.GetComponent<GhostControl>());
        }
        // Pets come from the owner's PlayerBehaviour and null slots are skipped. The first pet
        // whose isCanRevive returns true revives the player after a 1 s effect, and no item prompt
        // appears.
        PetBehaviour[] pets = owner.transform.gameObject.GetComponent<PlayerBehaviour>().FollowPets;
        foreach (var pet in pets)
        {
            if (pet == null)
                continue;
            if (pet.isCanRevive())
            {
                Debuger.LogError("Pet:CanRevive");
                GlobalEvent.NotifyTaskChanged(GameCommon.TaskData.eTaskConditionType.UsePet, 1);
                AudioController.Instance.Play(GameCommon.SoundID.SE020, false);
                EffectAssetManager.CreateEffect("effect_fuhuo", owner.transform.position, (GameObject o) =>
                {
                    EffectAssetManager.DestroyEffect(o, 1f);
                });
                yield return new WaitForSeconds(1f);
                this.OnRevive(owner);
                yield break;
            }
        }
        // These locals are captured by the UI callbacks. They are read only after the panel has
        // closed, so only a choice made before closing counts.
        bool useGhost = false;
        bool useRelay = false;
        if (showGhost)//幽灵药剂
        {
            // The callback accepts only the exact string "ghost". Any other value, or none, counts
            // as declining.
            UI_ActionPro.ShowPro("actionGhost", (string b) =>
            {
                if (b == "ghost")
                {
                    useGhost = true;
                }
            });
            // This waits one frame at a time while UI_ActionPro is showing, then carries on with
            // whatever the callback set.
            while (true)
            {
                if (UIManager.Instance.IsShowing("UI_ActionPro"))
                {
                    yield return null;
                }
                else
                {
                    break;
                }
            }
            if (useGhost)
            {
                SaveDataManager.GhostDrugProCount--;
                SaveDataManager.UseGhostDrug++;
                // A ghost revive spends one drug, raises the use counter and adds GhostControl
                // with the death position to the local player. No state change happens here, and
                // the coroutine simply ends.
                GameFlow.Instance.LocalPlayerObj.AddComponent<GhostControl>().getDeadPos = deadPos;
                yield break;
            }
            else
            {
                // Declining plays a sound and goes on to the purchase step. The relay and both
                // blocks are skipped because their flags are false.
                AudioController.Instance.Play(GameCommon.SoundID.SE016, false);
            }
        }
        if (showRelay)//角色接力
        {
            UI_ActionPro.ShowPro("actionRelay", (string b) =>
            {
                if (b == "relay")
                {
                    useRelay = true;
                }
            });
            while (true)
            {
                if (UIManager.Instance.IsShowing("UI_ActionPro"))
                {
                    yield return null;
                }
                else
                {
                    break;
                }
            }
            if (useRelay)
            {
                GlobalEvent.NotifyTaskChanged(GameCommon.TaskData.eTaskConditionType.ChangeHero, 1);
                SaveDataManager.RolerelayProCount--;
                // RelayControl is added to the GameFlow object, not the player, and gets the death
                // position. One relay item is spent before it is added.
                GameFlow.Instance.gameObject.AddComponent<RelayControl>().getDeadPos = deadPos;
                yield break;
            }
            else
            {
                AudioController.Instance.Play(GameCommon.SoundID.SE016, false);
            }
        }
        if (both)
        {
            // One panel offers both items. The callback may set either local, and "relay" is
            // checked first below, so relay wins if both end up true.
            UI_ActionPro.ShowPro("both", (string b) =>
            {
                if (b == "relay")
                {
                    useRelay = true;
                }
                if (b == "ghost")
                {
                    useGhost = true;
                }
            });
            while (true)
            {
                if (UIManager.Instance.IsShowing("UI_ActionPro"))
                {
                    yield return null;
                }
                else
                {
                    break;
                }
            }
            if (useRelay)
            {
                GlobalEvent.NotifyTaskChanged(GameCommon.TaskData.eTaskConditionType.ChangeHero, 1);
                SaveDataManager.RolerelayProCount--;
                JavaCommunication.Instance.OnTDEvent("道具购买与使用", "道具购买与使用", "角色接力使用次数");
                GameFlow.Instance.gameObject.AddComponent<RelayControl>().getDeadPos = deadPos;
                yield break;
            }
            if (useGhost)
            {
                // Only a ghost chosen from the two-item panel sends DisableMainSkill and its
                // OnTDEvent. The ghost-only path above does neither.
                UIManager.UIEventNotify(UIEventType.DisableMainSkill, null);
                SaveDataManager.GhostDrugProCount--;
                SaveDataManager.UseGhostDrug++;
                JavaCommunication.Instance.OnTDEvent("道具购买与使用", "道具购买与使用", "幽灵药剂使用次数");
                GameFlow.Instance.LocalPlayerObj.AddComponent<GhostControl>().getDeadPos = deadPos;
                yield break;
            }
            else
            {
                AudioController.Instance.Play(GameCommon.SoundID.SE016, false);
            }
        }

        //花费购买复活
        buyRevive = false;
        // With exactly 20 diamonds the prompt still appears, and paying leaves 0.
        if (SaveDataManager.DiamondCount >= 20)//如果钻石大于20出tipframe让玩家购买
        {
            UI_TipFrame.ShowTip("提示", "是否花费”20凤凰石“购买复活?", (bool b) =>
            {
                JavaCommunication.Instance.OnTDEvent("死亡应对", "死亡应对", "反馈数");
                if (b)
                {
                    JavaCommunication.Instance.OnTDEvent("死亡应对", "死亡应对", "使用钻石复活");
                    if (SaveDataManager.DiamondCount >= 20)//再次确认钻石是否大于20防止被xv破解
                    {
                        // Paying sets buyRevive and closes the tip frame, which ends the wait loop
                        // below and leads to the revive at the end.
                        SaveDataManager.DiamondCount -= 20;
                        buyRevive = true;
                        UIManager.Instance.CloseUI("UI_TipFrame", false);
                    }
                    else
                    {
                        // This branch starts purchase 7 and does not close the tip frame itself;
                        // UpdateCoin closes it and sets buyRevive when the result is 0.
                        JavaCommunication.Instance.Purchase(7, UpdateCoin);
                    }
                }
                else
                {
                    UIManager.Instance.CloseUI("UI_TipFrame", false);
                }
            });
            // The coroutine waits here while the tip frame is open, whether it closes from a yes
            // or a no.
            while (true)
            {
                if (UIManager.Instance.IsShowing("UI_TipFrame"))
                {
                    yield return null;
                }
                else
                {
                    break;
                }
            }
            // With no revive bought, a gift offer follows. needCloseUIGift records that a gift
            // panel was opened so the coroutine waits for it to close.
            if (!buyRevive)
            {
                bool needCloseUIGift = false;
                // At guide task 222 with progress 4, the progress moves to 5 and the Fit gift is
                // shown. Because progress is now 5, this branch fails on later deaths.
                if (SaveDataManager.FingerGuide_Task == 222 && SaveDataManager.Guide_TaskProgress == 4)
                {
                    SaveDataManager.Guide_TaskProgress = 5;
                    needCloseUIGift = true;
                    JavaCommunication.Instance.OnTDEvent("流失与留存", "流失情况", "主线任务2-合体礼包反馈");
                    UI_Gift.Show("Fit", (bool bb) =>
                    {
                        if (bb)
                        {
                            JavaCommunication.Instance.OnTDEvent("流失与留存", "流失情况", "主线任务2-合体礼包购买");
                        }
                    });
                }
                else
                {
                    // If the SuperValue gift status is 0, that gift is shown first. Its callback
                    // then chains a Fit or Super gift using the two other status flags.
                    if (SaveDataManager.Gift_SuperValue_Status == 0)
                    {
                        needCloseUIGift = true;
                        UI_Gift.Show("SuperValue", (bool bb) =>
                        {
                            // Fit 0 with Super 1 chains Fit, and Fit 1 with Super 0 chains Super.
                            // Both 0 picks one at random, and both 1 chains nothing.
                            if (SaveDataManager.Gift_Fit_Status == 0 && SaveDataManager.Gift_Super_Status == 1)
                            {
                                JavaCommunication.Instance.OnTDEvent("推送效果", "死亡推送", "重生礼包死亡推送次数");
                                UI_Gift.Show("Fit", (bool bbb) =>
                                {
                                    JavaCommunication.Instance.OnTDEvent("推送效果", "死亡推送", "重生礼包死亡推送反馈");
                                    if (bbb)
                                    {
                                        JavaCommunication.Instance.OnTDEvent("推送效果", "死亡推送", "重生礼包死亡推送购买次数");
                                    }
                                });
                            }
                            else if (SaveDataManager.Gift_Fit_Status == 1 && SaveDataManager.Gift_Super_Status == 0)
                            {
                                UI_Gift.Show("Super");
                            }
                            if (SaveDataManager.Gift_Fit_Status == 0 && SaveDataManager.Gift_Super_Status == 0)
                            {
                                // Range(0, 100) with ints returns 0 to 99, so 0 to 49 shows Fit
                                // and 50 to 99 shows Super: even odds.
                                if (UnityEngine.Random.Range(0, 100) < 50)
                                {
                                    JavaCommunication.Instance.OnTDEvent("推送效果", "死亡推送", "重生礼包死亡推送次数");
                                    UI_Gift.Show("Fit", (bool bbb) =>
                                    {
                                        JavaCommunication.Instance.OnTDEvent("推送效果", "死亡推送", "重生礼包死亡推送反馈");
                                        if (bbb)
                                        {
                                            JavaCommunication.Instance.OnTDEvent("推送效果", "死亡推送", "重生礼包死亡推送购买次数");
                                        }
                                    });
                                }
                                else
                                {
                                    UI_Gift.Show("Super");
                                }
                            }
                        });
                    }
                    else
                    {
                        // These are the same status rules without the SuperValue gift first.
                        // needCloseUIGift stays false only when none of the three cases match, for
                        // example when both statuses are 1.
                        if (SaveDataManager.Gift_Fit_Status == 0 && SaveDataManager.Gift_Super_Status == 1)
                        {
                            needCloseUIGift = true;
                            JavaCommunication.Instance.OnTDEvent("推送效果", "死亡推送", "重生礼包死亡推送次数");
                            UI_Gift.Show("Fit", (bool bbb) =>
                            {
                                JavaCommunication.Instance.OnTDEvent("推送效果", "死亡推送", "重生礼包死亡推送反馈");
                                if (bbb)
                                {
                                    JavaCommunication.Instance.OnTDEvent("推送效果", "死亡推送", "重生礼包死亡推送购买次数");
                                }
                            });
                        }
                        else if (SaveDataManager.Gift_Fit_Status == 1 && SaveDataManager.Gift_Super_Status == 0)
                        {
                            needCloseUIGift = true;
                            UI_Gift.Show("Super");
                        }
                        if (SaveDataManager.Gift_Fit_Status == 0 && SaveDataManager.Gift_Super_Status == 0)
                        {
                            needCloseUIGift = true;
                            if (UnityEngine.Random.Range(0, 100) < 50)
                            {
                                JavaCommunication.Instance.OnTDEvent("推送效果", "死亡推送", "重生礼包死亡推送次数");
                                UI_Gift.Show("Fit", (bool bbb) =>
                                {
                                    JavaCommunication.Instance.OnTDEvent("推送效果", "死亡推送", "重生礼包死亡推送反馈");
                                    if (bbb)
                                    {
                                        JavaCommunication.Instance.OnTDEvent("推送效果", "死亡推送", "重生礼包死亡推送购买次数");
                                    }
                                });
                            }
                            else
                            {
                                UI_Gift.Show("Super");
                            }
                        }
                    }
                }
                // The wait lasts as long as IsShowing reports UI_Gift open, including any gifts
                // chained from callbacks while it stays open.
                if (needCloseUIGift)
                {
                    while (true)
                    {
                        if (UIManager.Instance.IsShowing("UI_Gift"))
                        {
                            yield return null;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }
        }
        else
        {
            // With fewer than 20 diamonds there is no diamond prompt. The guide-task Fit gift or
            // the Revive gift is shown instead.
            if (SaveDataManager.FingerGuide_Task == 222 && SaveDataManager.Guide_TaskProgress == 4)
            {
                SaveDataManager.Guide_TaskProgress = 5;
                JavaCommunication.Instance.OnTDEvent("推送效果", "死亡推送", "重生礼包死亡推送次数");
                UI_Gift.Show("Fit", (bool bbb) =>
                {
                    JavaCommunication.Instance.OnTDEvent("推送效果", "死亡推送", "重生礼包死亡推送反馈");
                    if (bbb)
                    {
                        JavaCommunication.Instance.OnTDEvent("推送效果", "死亡推送", "重生礼包死亡推送购买次数");
                    }
                });
            }
            else
            {
                // A purchase of the Revive gift (bAll true) is the only gift result that sets
                // buyRevive. Declining it chains the SuperValue, Fit or Super offers by the same
                // status rules.
                UI_Gift.Show("Revive", (bool bAll) =>
                {
                    if (bAll)
                    {
                        buyRevive = true;
                        JavaCommunication.Instance.OnTDEvent("死亡应对", "死亡应对", "使用复活礼包复活");
                    }
                    else if (SaveDataManager.Gift_SuperValue_Status == 0)
                    {
                        UI_Gift.Show("SuperValue", (bool bb) =>
                        {
                            if (SaveDataManager.Gift_Fit_Status == 0 && SaveDataManager.Gift_Super_Status == 1)
                            {
                                JavaCommunication.Instance.OnTDEvent("推送效果", "死亡推送", "重生礼包死亡推送次数");
                                UI_Gift.Show("Fit", (bool bbb) =>
                                {
                                    JavaCommunication.Instance.OnTDEvent("推送效果", "死亡推送", "重生礼包死亡推送反馈");
                                    if (bbb)
                                    {
                                        JavaCommunication.Instance.OnTDEvent("推送效果", "死亡推送", "重生礼包死亡推送购买次数");
                                    }
                                });
                            }
                            else if (SaveDataManager.Gift_Fit_Status == 1 && SaveDataManager.Gift_Super_Status == 0)
                            {
                                UI_Gift.Show("Super");
                            }
                            if (SaveDataManager.Gift_Fit_Status == 0 && SaveDataManager.Gift_Super_Status == 0)
                            {
                                if (UnityEngine.Random.Range(0, 100) < 50)
                                {
                                    JavaCommunication.Instance.OnTDEvent("推送效果", "死亡推送", "重生礼包死亡推送次数");
                                    UI_Gift.Show("Fit", (bool bbb) =>
                                    {
                                        JavaCommunication.Instance.OnTDEvent("推送效果", "死亡推送", "重生礼包死亡推送反馈");
                                        if (bbb)
                                        {
                                            JavaCommunication.Instance.OnTDEvent("推送效果", "死亡推送", "重生礼包死亡推送购买次数");
                                        }
                                    });
                                }
                                else
                                {
                                    UI_Gift.Show("Super");
                                }
                            }
                        });
                    }
                    else
                    {
                        if (SaveDataManager.Gift_Fit_Status == 0 && SaveDataManager.Gift_Super_Status == 1)
                        {
                            JavaCommunication.Instance.OnTDEvent("推送效果", "死亡推送", "重生礼包死亡推送次数");
                            UI_Gift.Show("Fit", (bool bbb) =>
                            {
                                JavaCommunication.Instance.OnTDEvent("推送效果", "死亡推送", "重生礼包死亡推送反馈");
                                if (bbb)
                                {
                                    JavaCommunication.Instance.OnTDEvent("推送效果", "死亡推送", "重生礼包死亡推送购买次数");
                                }
                            });
                        }
                        else if (SaveDataManager.Gift_Fit_Status == 1 && SaveDataManager.Gift_Super_Status == 0)
                        {
                            UI_Gift.Show("Super");
                        }
                        if (SaveDataManager.Gift_Fit_Status == 0 && SaveDataManager.Gift_Super_Status == 0)
                        {
                            if (UnityEngine.Random.Range(0, 100) < 50)
                            {
                                JavaCommunication.Instance.OnTDEvent("推送效果", "死亡推送", "重生礼包死亡推送次数");
                                UI_Gift.Show("Fit", (bool bbb) =>
                                {
                                    JavaCommunication.Instance.OnTDEvent("推送效果", "死亡推送", "重生礼包死亡推送反馈");
                                    if (bbb)
                                    {
                                        JavaCommunication.Instance.OnTDEvent("推送效果", "死亡推送", "重生礼包死亡推送购买次数");
                                    }
                                });
                            }
                            else
                            {
                                UI_Gift.Show("Super");
                            }
                        }
                    }
                });
            }
            // This wait always runs on this branch, so it ends at once when no gift is showing.
            while (true)
            {
                if (UIManager.Instance.IsShowing("UI_Gift"))
                {
                    yield return null;
                }
                else
                {
                    break;
                }
            }
        }
        // buyRevive is true only after a diamond payment, a successful UpdateCoin purchase or a
        // bought Revive gift. It resumes the cooldown display and notifies the UsePet task before
        // reviving.
        if (buyRevive)
        {
            JavaCommunication.Instance.OnTDEvent("死亡应对", "死亡应对", "复活数");
            UIManager.UIEventNotify(UIEventType.StartCDProgress, null);
            GlobalEvent.NotifyTaskChanged(GameCommon.TaskData.eTaskConditionType.UsePet, 1);
            AudioController.Instance.Play(GameCommon.SoundID.SE020, false);
            this.OnRevive(owner);
            yield break;
        }
        else
        {
            // With no revive, showReward is set on the RunEnd state before SetState switches the
            // game to it. FitRobotRivive is then reset so role 101 gets its free revive again.
            AudioController.Instance.Play(GameCommon.SoundID.SE016, false);
            (GameFlow.Instance.GetState((long)GameState.RunEnd) as G_RunEndState).showReward = true;
            GameFlow.Instance.SetState((long)GameState.RunEnd);
            SaveDataManager.FitRobotRivive = 0;
        }
    }
    public override void Run(UnitBehaviour owner)
    {
        base.Run(owner);
    }
    public override void Exit(UnitBehaviour owner)
    {
        base.Exit(owner);
    }
    /// <summary>
    /// This sets revivePos and starts SetPlayerPos. When grounded, the death point is used as it
    /// is; in the air, rays are cast straight down from 300 units above to find ground. If every
    /// ray misses or hits only player or npc layers, SetPlayerPos is never started.
    /// </summary>
    void OnRevive(UnitBehaviour owner)
    {
        if (owner.PawnContorl.isGrounded)
        {
            revivePos = deadPos;
            owner.StartCoroutine(this.SetPlayerPos(owner));
        }
        else
        {
            bool findValidPos = false;
            RaycastHit hit;
            for (int i = 0; i < 40; i++)//如果是在空中
            {
                // i / 2 is integer division, so each z offset is tried twice. For example, i = 0
                // and 1 both give 0, and i = 39 gives 19, so this loop covers z offsets 0 to 19.
                Vector3 startPos = deadPos + new Vector3(0, 300, i / 2);
                if (Physics.Raycast(startPos, Vector3.down, out hit, 10000))
                {
                    // A hit on the player or an npc is not usable ground. continue moves to the
                    // next z offset instead of looking past the hit.
                    if (hit.transform.gameObject.layer == (int)VLayer.player || hit.transform.gameObject.layer == (int)VLayer.npc)
                    {
                        continue;
                    }
                    findValidPos = true;
                    revivePos = hit.point;
                    owner.StartCoroutine(this.SetPlayerPos(owner));
                    break;
                }
            }
            if (findValidPos)
            {
                return;
            }
            // Setting x to 0 changes deadPos itself. The second loop then covers z offsets 0 to 79
            // over 160 steps.
            deadPos = new Vector3(0, deadPos.y, deadPos.z);//空中在左右偏差查找
            for (int i = 0; i < 160; i++)
            {
                Vector3 startPos = deadPos + new Vector3(0, 300, i / 2);
                if (Physics.Raycast(startPos, Vector3.down, out hit, 10000))
                {
                    if (hit.transform.gameObject.layer == (int)VLayer.player || hit.transform.gameObject.layer == (int)VLayer.npc)
                    {
                        continue;
                    }
                    revivePos = hit.point;
                    owner.StartCoroutine(this.SetPlayerPos(owner));
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Revive sequence lasting 2.5 s. The camera first follows a temporary object placed at
    /// revivePos, and after 1 s the player is moved there. After 1.5 s more, the temporary object
    /// is removed, the camera returns to the player, movement is enabled, a shield is added and the
    /// unit goes back to RUN.
    /// </summary>
    IEnumerator SetPlayerPos(UnitBehaviour owner)
    {
        owner.PawnContorl.SetRotation(0, false);
        // The temporary object gives the camera a target at the revive point before the player is
        // moved there.
        GameObject reviveTrs = new GameObject();
        reviveTrs.transform.position = revivePos;
        reviveTrs.AddComponent<CharacterController>();
        FollowCameraBase.SetCamera_Normal(reviveTrs.transform);
        (RuntimeGlobalValue.FollowCamera as FollowCamera_Normal).ForceSmoothY = true;
        EffectAssetManager.CreateEffect("effect_fuhuo", revivePos, (GameObject o) =>
        {
            EffectAssetManager.DestroyEffect(o, 3.3f);
        });
        // Moving the player only after 1 s lets the camera travel to the revive point first.
        yield return new WaitForSeconds(1.0f);
        owner.transform.position = revivePos;
        owner.gameObject.AddComponent<FullScreenCoinControl>();
        yield return new WaitForSeconds(1.5f);
        Object.Destroy(reviveTrs);
        (RuntimeGlobalValue.FollowCamera as FollowCamera_Normal).ForceSmoothY = false;
        FollowCameraBase.SetCamera_Normal(owner.transform);
        owner.PawnContorl.enablePawnMove = true;
        owner.gameObject.AddComponent<ShieldControl>().ControlType = GameCommon.InteractItemType.InteractItemType_Shield;
        owner.SetState(UnitBehaviour.RUN);
    }
    /// <summary>
    /// Result callback for purchase 7. Result 0 adds 560 diamonds and 29 to Recharge, sets
    /// buyRevive and closes the tip frame, so OnDead's wait ends and leads to a revive. Any other
    /// result shows a failure tip and leaves buyRevive false.
    /// </summary>
    public static void UpdateCoin(int result)
    {
        if (result == 0)
        {
            SaveDataManager.DiamondCount += 560;
            SaveDataManager.Recharge += 29;
            buyRevive = true;
            UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
            UIManager.Instance.CloseUI("UI_TipFrame", false);
        }
        else
        {
            UI_TipFrame_Alone.ShowTip("充值提示", "充值失败,请重新尝试 !", null);
        }
    }
}
