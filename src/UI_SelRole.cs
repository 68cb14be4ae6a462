/*
 * Runs the role-selection screen, where the player picks one of three roles, previews the role and
 * its costumes, unlocks locked roles and buys level-ups with coins or diamonds. OnShow seeds
 * selectedRoleID from the saved current role. Every click in OnClickEventEntry ends with
 * GetLevelUpCoin, which resets IsLevelUp and IsCoin, works out the next cost through
 * SetRoleLevelUpNumber and redraws the stat sliders through RoleProShow. When GameFlow.Pay returns
 * false, the code stores a billingPoint and starts JavaCommunication.Purchase with UpdateCoin as
 * the callback, and UpdateCoin credits the matching pack. The Use button alone commits the choice,
 * by writing CurrentRoleID and IsUserClothers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameCommon;

/// <summary>
/// Screen controller; the roleshow toggles are indexed by role id minus one, so role 1 is
/// roleshow[0].
/// </summary>
public class UI_SelRole : UIBase
{
    private GameObject Role;
    private GameObject player;
    /// <summary>
    /// Role whose stats and costs the panel shows. It starts at 1 and is set by the role clicks and
    /// by OnShow, but CurrentRoleID is only saved when Use is clicked.
    /// </summary>
    int selectedRoleID = 1;
    /// <summary>
    /// Currency for the next level-up, set by SetRoleLevelUpNumber: true pays with GameFlow.Pay
    /// type 1 (coin sprite), false with type 2 (diamond sprite).
    /// </summary>
    bool IsCoin = true;
    /// <summary>
    /// True while a level-up is possible. Unlock clicks clear it, and GetLevelUpCoin clears it at
    /// the level cap or at level 0. UpdateCoin reads it to pick which analytics event to log.
    /// </summary>
    bool IsLevelUp = true;
    public GameObject[] QualityStars;
    public UISlider CurrentIntervalSlider;
    public UISlider CurrentDurationSlider;
    public UISlider CurrentScoreSlider;
    public UISlider CurrentGoldSlider;
    public UISprite RoleName;
    public UILabel CurrentLevel;
    public UILabel LevelCoin;
    public UISprite RoleLvUpTpye;
    public UISprite RoleLvUpSp;
    public UISprite RoleLvUpLock;
    public UISprite RoleLvUpMax;
    public UIButton RoleLvUpBtn;
    /// <summary>
    /// Cost last computed by SetRoleLevelUpNumber. GetLevelUpCoin returns it unchanged when the
    /// role is capped or locked.
    /// </summary>
    int LevelUpCoinCount;
    public GameObject[] roleshow;
    public UISlider[] rolepro;
    public UILabel LVUpper;
    private Animation _animation;
    /// <summary>
    /// 0 means the next Change click plays the transformation, 1 means it restores the normal
    /// model. Selecting a role resets it to 0.
    /// </summary>
    int ChangeFlag = 0;
    private static Action<bool> jq;
    Dictionary<string, float> SelrolePro;
    public UISprite BtnUnlock;
    public UISprite BtnUse;
    public UILabel UnlockCoin;
    /// <summary>
    /// Records whether the last paid action was an unlock (0) or a level-up (1), so OnEvent knows
    /// what to finish when the UnlockRole event arrives.
    /// </summary>
    public int iPay = 0;
    /// <summary>
    /// Costume id committed by the Use button: 0 for none, or the RoleClothers value once that
    /// costume is owned or bought.
    /// </summary>
    public static int IsUserClothers = 0;
    /// <summary>
    /// Cleared while a level-up click is being handled and set back at its end. OnShow also sets it
    /// to true, so the level-up branch only runs while it is true.
    /// </summary>
    public bool BtnLevelFlag;
    public UISprite PaytypeSprite;
    /// <summary>
    /// Which purchase pack was requested. It must be set before Purchase is called, because
    /// UpdateCoin reads it to decide what to credit.
    /// </summary>
    private int billingPoint;


    protected override void Init()
    {
        base.Init();
        // Subscribes OnEvent so the UnlockRole notification can complete the pending unlock or
        // level-up.
        UIManager.RegisterUIEventHander(UIEventType.UnlockRole, OnEvent);
    }


    /// <summary>
    /// Finishes the action recorded in iPay. For an unlock (0) it swaps the Unlock button for Use
    /// and gives role 2 or 3 level 1. For a level-up (1) it notifies the task system and raises the
    /// level of selectedRoleID by one step.
    /// </summary>
    private void OnEvent(UIEventType eventType, object param)
    {
        if (iPay == 0)
        {
            BtnUnlock.gameObject.active = false;
            BtnUse.gameObject.active = true;
            if (selectedRoleID == 2)
            {
                SaveDataManager.setRoleLevel(2, 1);
            }
            if (selectedRoleID == 3)
            {
                SaveDataManager.setRoleLevel(3, 1);
            }
        }
        else if (iPay == 1)
        {
            GlobalEvent.NotifySpecial(TaskData.eTaskConditionType.Resurgence, selectedRoleID);
            RoleAssetmanager.Instance.LevelUp(selectedRoleID);
        }
    }

    /// <summary>
    /// Fills the four stat sliders for role id at the given level, and saves the interval and
    /// duration it computes. The score and gold bonuses are only displayed. Each role uses its own
    /// base and step, and the AddLabel shows the gain from the next level, or "--" at the cap.
    /// </summary>
    public void RoleProShow(int id, int level)
    {
        int LevlUpper = RoleAssetmanager.Instance.GetLevelUpper(id);
        if (id == 1)
        {
            #region
            // Casting to float stops integer division. With level 15 and a cap of 30 the ratio is
            // 0.5, whereas 15 / 30 on ints would give 0 and leave every bar empty until the cap.
            float ratio = (float)level / LevlUpper;
            double value = 0;
            CurrentIntervalSlider.value = ratio;
            // Role 1 interval falls by one second per level: level 1 gives 120, level 5 gives 120
            // − 4 = 116.
            value = 120 - (level - 1) * 1;
            // Interval and duration are written to SaveDataManager each time the panel redraws, so
            // viewing a role also stores its current stats.
            SaveDataManager.SetRoleIDInterval(1, (float)value);
            CurrentIntervalSlider.transform.FindChild("ValueLabel").GetComponent<UILabel>().text = ((int)value).ToString() + "S";
            if (level < LevlUpper)
            {
                CurrentIntervalSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "-1S";
            }
            else
            {
                CurrentIntervalSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "--";
            }
            CurrentDurationSlider.value = ratio;
            // Role 1 duration rises by 0.2 s per level, so level 5 gives 3 + 4 × 0.2 = 3.8.
            value = 3 + (level - 1) * 0.2;
            SaveDataManager.SetRoleIDDuration(1, (float)value);
            // G15 limits output to 15 significant digits, so floating-point residue from the 0.2
            // multiplication does not show in the label.
            CurrentDurationSlider.transform.FindChild("ValueLabel").GetComponent<UILabel>().text = value.ToString("G15") + "S";
            if (level < LevlUpper)
            {
                CurrentDurationSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "+0.2S";
            }
            else
            {
                CurrentDurationSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "--";
            }
            CurrentScoreSlider.value = ratio;
            // Role 1 score and gold bonus is 5% plus 1% per level after the first, so level 5
            // shows 9%.
            CurrentScoreSlider.transform.FindChild("ValueLabel").GetComponent<UILabel>().text = (5 + (level - 1) * 1) + "%";
            if (level < LevlUpper)
            {
                CurrentScoreSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "+1%";
            }
            else
            {
                CurrentScoreSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "--";
            }
            CurrentGoldSlider.value = ratio;
            CurrentGoldSlider.transform.FindChild("ValueLabel").GetComponent<UILabel>().text = (5 + (level - 1) * 1) + "%";
            if (level < LevlUpper)
            {
                CurrentGoldSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "+1%";
            }
            else
            {
                CurrentGoldSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "--";
            }
            #endregion
        }
        if (id == 2)
        {
            #region
            float ratio = (float)level / LevlUpper;
            double value = 0;
            CurrentIntervalSlider.value = ratio;
            // Role 2 starts from a 110-second interval and the same −1 s step, so level 3 shows
            // 108.
            value = 110 - (level - 1) * 1;
            SaveDataManager.SetRoleIDInterval(2, (float)value);
            CurrentIntervalSlider.transform.FindChild("ValueLabel").GetComponent<UILabel>().text = value.ToString() + "S";
            if (level < LevlUpper)
            {
                CurrentIntervalSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "-1S";
            }
            else
            {
                CurrentIntervalSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "--";
            }
            CurrentDurationSlider.value = ratio;
            value = 4 + (level - 1) * 0.2;
            SaveDataManager.SetRoleIDDuration(2, (float)value);
            CurrentDurationSlider.transform.FindChild("ValueLabel").GetComponent<UILabel>().text = value.ToString("G15") + "S";
            if (level < LevlUpper)
            {
                CurrentDurationSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "+0.2S";
            }
            else
            {
                CurrentDurationSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "--";

            }
            CurrentScoreSlider.value = ratio;
            // Role 2 bonus is 10% plus 1.5% per level, so level 3 shows 10 + 2 × 1.5 = 13%.
            CurrentScoreSlider.transform.FindChild("ValueLabel").GetComponent<UILabel>().text = (10 + (level - 1) * 1.5) + "%";
            if (level < LevlUpper)
            {
                CurrentScoreSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "+1.5%";
            }
            else
            {
                CurrentScoreSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "--";
            }
            CurrentGoldSlider.value = ratio;
            CurrentGoldSlider.transform.FindChild("ValueLabel").GetComponent<UILabel>().text = (10 + (level - 1) * 1.5) + "%";
            if (level < LevlUpper)
            {
                CurrentGoldSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "+1.5%";
            }
            else
            {
                CurrentGoldSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "--";
            }
            #endregion

        }
        if (id == 3)//阿基
        {
            #region
            float ratio = (float)level / LevlUpper;
            double value = 0;
            CurrentIntervalSlider.value = ratio;
            // Role 3 starts from a 90-second interval. Its duration steps by 0.3 s and its bonuses
            // by 2%, so level 4 shows 87 s, 5.9 s and 21%.
            value = 90 - (level - 1) * 1;
            SaveDataManager.SetRoleIDInterval(3, (float)value);
            CurrentIntervalSlider.transform.FindChild("ValueLabel").GetComponent<UILabel>().text = value.ToString() + "S";
            if (level < LevlUpper)
            {
                CurrentIntervalSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "-1S";
            }
            else
            {
                CurrentIntervalSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "--";

            }
            CurrentDurationSlider.value = ratio;
            value = 5 + (level - 1) * 0.3;
            SaveDataManager.SetRoleIDDuration(3, (float)value);
            CurrentDurationSlider.transform.FindChild("ValueLabel").GetComponent<UILabel>().text = value.ToString("G15") + "S";

            if (level < LevlUpper)
            {
                CurrentDurationSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "+0.3S";
            }
            else
            {
                CurrentDurationSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "--";
            }
            CurrentScoreSlider.value = ratio;
            CurrentScoreSlider.transform.FindChild("ValueLabel").GetComponent<UILabel>().text = (15 + (level - 1) * 2) + "%";
            if (level < LevlUpper)
            {
                CurrentScoreSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "+2%";
            }
            else
            {
                CurrentScoreSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "--";
            }
            CurrentGoldSlider.value = ratio;
            CurrentGoldSlider.transform.FindChild("ValueLabel").GetComponent<UILabel>().text = (15 + (level - 1) * 2) + "%";
            if (level < LevlUpper)
            {
                CurrentGoldSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "+2%";
            }
            else
            {
                CurrentGoldSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "--";
            }
            #endregion
        }
        // All stars are cleared first, so dropping below a threshold also hides its star.
        QualityStars[0].active = false;
        QualityStars[1].active = false;
        QualityStars[2].active = false;
        // One star from level 10, two from 20 and three from 30. For example, level 25 lights
        // stars 0 and 1.
        if (level >= 10)
        {
            QualityStars[0].active = true;
            if (level >= 20)
            {
                QualityStars[1].active = true;
            }
            if (level >= 30)
            {
                QualityStars[2].active = true;
            }
        }
    }
    /// <summary>
    /// Dispatches on the clicked object's name; only one branch runs per click. The trailing
    /// GetLevelUpCoin call redraws the cost and stat panel for selectedRoleID after every click.
    /// </summary>
    public override void OnClickEventEntry(GameObject clickedObj)
    {
        // Falls back to the saved role when nothing is selected; saved ids above 100 are treated
        // as role 1.
        if (selectedRoleID == 0)
        {
            selectedRoleID = SaveDataManager.CurrentRoleID;
            if (SaveDataManager.CurrentRoleID > 100)
            {
                selectedRoleID = 1;
            }
        }
        if (clickedObj.name == "UI_SelRole_Use")
        {
            UIManager.UIEventNotify(UIEventType.AudioRolePauseBtn, 1);
            // The screen is closed before the costume and role are committed, and UI_Menu is shown
            // only after CurrentRoleID is saved.
            UIManager.Instance.CloseUI("UI_SelRole", true);
            Debuger.Log(selectedRoleID + "临时变量为");
            // Costume 0 needs nothing. Costumes 1 and 2 are used directly if owned. Otherwise the
            // code tries GameFlow.Pay type 2 for 50 or 100, and a failed payment leaves the role
            // without a costume (0).
            if (SaveDataManager.RoleClothers == 0)
            {
                IsUserClothers = 0;
            }
            else if (SaveDataManager.RoleClothers == 1)
            {
                if (SaveDataManager.IshasGraceClo == 0)
                {
                    if (GameFlow.Pay(2, 50, 0))
                    {
                        SaveDataManager.IshasGraceClo = 1;
                        IsUserClothers = SaveDataManager.RoleClothers;
                    }
                    else
                    {
                        IsUserClothers = 0;
                    }
                }
                else
                {
                    IsUserClothers = SaveDataManager.RoleClothers;
                }
            }
            else if (SaveDataManager.RoleClothers == 2)
            {
                if (SaveDataManager.IshasJoeClo == 0)
                {
                    if (GameFlow.Pay(2, 100, 0))
                    {
                        SaveDataManager.IshasJoeClo = 1;
                        IsUserClothers = SaveDataManager.RoleClothers;
                    }
                    else
                    {
                        IsUserClothers = 0;
                    }
                }
                else
                {
                    IsUserClothers = SaveDataManager.RoleClothers;
                }
            }
            // Here the highlighted role becomes the saved current role.
            SaveDataManager.CurrentRoleID = selectedRoleID;

            Debuger.Log("SaveDataManager.CurrentRoleID ============="+SaveDataManager.CurrentRoleID);
            UIManager.Instance.ShowUI("UI_Menu");
        }
        else if (clickedObj.name == "UI_SelRole_Role1")
        {
            // Role 1 never shows the Unlock button, while roles 2 and 3 do when locked.
            resetPetAndRole();
            SaveDataManager.RoleClothers = 0;
            UI_Menu_PreShow.Instance.RoleShow(1);
            BtnUnlock.gameObject.active = false;
            // Reverses the slide-in tween of every other role entry, which leaves the clicked one
            // in place.
            for (int i = 0; i < roleshow.Length; i++)
            {
                if (i != 0)
                {
                    roleshow[i].GetComponent<TweenPosition>().PlayReverse();
                }
            }
            RoleName.spriteName = "UI_SelRole_GraceIcon";
            selectedRoleID = 1;
            ChangeFlag = 0;
            AudioController.Instance.Stop(false);
            AudioController.Instance.Play(SoundID.Role_Grace_Select, selectedRoleID, false);
        }
        else if (clickedObj.name == "UI_SelRole_Role2")
        {
            resetPetAndRole();
            SaveDataManager.RoleClothers = 0;
            UI_Menu_PreShow.Instance.RoleShow(2);
            RoleName.spriteName = "UI_SelRole_JoeIcon";
            for (int i = 0; i < roleshow.Length; i++)
            {
                if (i != 1)
                {
                    roleshow[i].GetComponent<TweenPosition>().PlayReverse();
                }
            }
            selectedRoleID = 2;
            ChangeFlag = 0;
            AudioController.Instance.Stop(false);
            AudioController.Instance.Play(SoundID.Role_Grace_Select, selectedRoleID, false);

            // A role with level 0 or less is locked. The Unlock button is then shown with the
            // diamond sprite and the price text that the Unlock and BtnLevel clicks parse with
            // int.Parse.
            if (SaveDataManager.getRoleLevel(2) <= 0)
            {
                BtnUnlock.gameObject.active = true;
                PaytypeSprite.spriteName = "UI_Menu_Diamond";
                // Role 2 unlock costs 300 and role 3 costs 500, read back from this label when
                // paying.
                UnlockCoin.text = "300";
                BtnUnlock.GetComponentInChildren<UISprite>().gameObject.active = true;
            }
            else
            {
                BtnUnlock.gameObject.active = false;
            }
        }
        else if (clickedObj.name == "UI_SelRole_Role3")//阿基
        {
            resetPetAndRole();
            SaveDataManager.RoleClothers = 0;
            UI_Menu_PreShow.Instance.RoleShow(3);
            for (int i = 0; i < roleshow.Length; i++)
            {
                if (i != 2)
                {
                    roleshow[i].GetComponent<TweenPosition>().PlayReverse();
                }
            }
            RoleName.spriteName = "UI_SelRole_AijiIcon";
            selectedRoleID = 3;
            ChangeFlag = 0;
            AudioController.Instance.Stop(false);
            AudioController.Instance.Play(SoundID.Role_Grace_Select, selectedRoleID, false);
            if (SaveDataManager.getRoleLevel(3) <= 0)
            {
                BtnUnlock.gameObject.active = true;
                PaytypeSprite.spriteName = "UI_Menu_Diamond";
                UnlockCoin.text = "500";
                BtnUnlock.GetComponentInChildren<UISprite>().gameObject.active = true;
            }
            else
            {
                BtnUnlock.gameObject.active = false;
            }
        }
        else if (clickedObj.name == "UI_SelRole_Return")
        {
            // Returning discards the selection. CurrentRoleID is left as it was and the menu model
            // is redrawn from it.
            UIManager.UIEventNotify(UIEventType.AudioRolePauseBtn, 1);
            Hide();
            UI_Menu_PreShow.Instance.RoleShow(SaveDataManager.CurrentRoleID);
            SaveDataManager.RoleClothers = 0;
            // Redrawn a second time after RoleClothers is reset, so the menu model drops any
            // costume that was only being previewed.
            UI_Menu_PreShow.Instance.RoleShow(SaveDataManager.CurrentRoleID);
            Debuger.Log("Return UI_Menu");
            DataFileManager.Instance.GetData<RoleData>("Role");
            UIManager.Instance.CloseUI("UI_SelRole", true);
            UIManager.Instance.ShowUI("UI_Menu");
            resetPetAndRole();
        }
        else if (clickedObj.name == "UI_SelRole_BtnLevel")
        {

            // Checks the level of the saved CurrentRoleID, not selectedRoleID. At level 0 the
            // click acts as an unlock purchase with the same flow as UI_SelRole_Unlock.
            if (SaveDataManager.getRoleLevel(SaveDataManager.CurrentRoleID) == 0)
            {
                IsLevelUp = false;
                iPay = 0;
                // The sprite name set on the role click decides the currency. Both role clicks set
                // the diamond sprite, so the coin branch runs only if something else switches the
                // sprite.
                if (PaytypeSprite.spriteName == "UI_Menu_coin")
                {

                    // In the coin branch only role 2 gets level 1 after a successful payment.
                    if (GameFlow.Pay(1, int.Parse(UnlockCoin.text), 0))
                    {
                        BtnUnlock.gameObject.active = false;
                        BtnUse.gameObject.active = true;
                        if (selectedRoleID == 2)
                        {
                            SaveDataManager.setRoleLevel(2, 1);
                        }
                    }
                    else
                    {
                        // Not enough currency: the 120000-coin pack (billingPoint 3) is offered,
                        // and UpdateCoin credits it. The unlock is not retried, so the player has
                        // to click again.
                        billingPoint = 3;
                        JavaCommunication.Instance.Purchase(3, UpdateCoin);
                    }
                }
                else if (PaytypeSprite.spriteName == "UI_Menu_Diamond")
                {
                    if (GameFlow.Pay(2, int.Parse(UnlockCoin.text), 0))
                    {
                        BtnUnlock.gameObject.active = false;
                        BtnUse.gameObject.active = true;
                        if (selectedRoleID == 3)
                        {
                            SaveDataManager.setRoleLevel(3, 1);
                        }
                        if (selectedRoleID == 2)
                        {
                            SaveDataManager.setRoleLevel(2, 1);
                        }


                    }
                    else
                    {
                        billingPoint = 7;
                        JavaCommunication.Instance.Purchase(7, UpdateCoin);
                    }
                }

            }

            else if (BtnLevelFlag)
            {
                // BtnLevelFlag is cleared while this branch runs and restored at its end, and iPay
                // marks the action as a level-up for OnEvent.
                BtnLevelFlag = false;
                // Level before payment, compared at the end to see whether a level-up really
                // happened.
                int oldLevel = SaveDataManager.getRoleLevel(selectedRoleID);
                iPay = 1;
                if (selectedRoleID == 2)
                {
                    // Roles 2 and 3 can only be levelled once unlocked. Role 1 skips this check.
                    if (SaveDataManager.getRoleLevel(2) > 0)
                    {
                        if (IsLevelUp)
                        {
                            if (IsCoin)
                            {
                                // GetLevelUpCoin both returns the price and redraws the panel
                                // before Pay runs. IsCoin, from the previous redraw, picks coin
                                // (type 1) or diamond (type 2).
                                if (GameFlow.Pay(1, GetLevelUpCoin(selectedRoleID), 0))
                                {
                                    RoleAssetmanager.Instance.LevelUp(selectedRoleID);
                                }
                                else
                                {
                                    // A failed coin payment offers pack 3 (coins), and a failed
                                    // diamond payment offers pack 7 (diamonds).
                                    billingPoint = 3;
                                    JavaCommunication.Instance.Purchase(3, UpdateCoin);

                                }
                            }
                            else
                            {
                                if (GameFlow.Pay(2, GetLevelUpCoin(selectedRoleID), 0))
                                {
                                    RoleAssetmanager.Instance.LevelUp(selectedRoleID);
                                }
                                else
                                {
                                    billingPoint = 7;
                                    JavaCommunication.Instance.Purchase(7, UpdateCoin);
                                }
                            }
                        }
                    }
                }
                else if (selectedRoleID == 3)//阿基
                {
                    if (SaveDataManager.getRoleLevel(3) > 0)
                    {

                        if (IsLevelUp)
                        {
                            if (IsCoin)
                            {
                                if (GameFlow.Pay(1, GetLevelUpCoin(selectedRoleID), 0))
                                {
                                    RoleAssetmanager.Instance.LevelUp(selectedRoleID);
                                }
                                else
                                {
                                    billingPoint = 3;
                                    JavaCommunication.Instance.Purchase(3, UpdateCoin);
                                }
                            }
                            else
                            {
                                if (GameFlow.Pay(2, GetLevelUpCoin(selectedRoleID), 0))
                                {
                                    RoleAssetmanager.Instance.LevelUp(selectedRoleID);
                                }
                                else
                                {
                                    billingPoint = 7;
                                    JavaCommunication.Instance.Purchase(7, UpdateCoin);
                                }
                            }
                        }
                    }
                }
                else if (selectedRoleID == 1)
                {
                    if (IsLevelUp)
                    {
                        if (IsCoin)
                        {

                            if (GameFlow.Pay(1, GetLevelUpCoin(selectedRoleID), 0))
                            {
                                RoleAssetmanager.Instance.LevelUp(selectedRoleID);
                            }
                            else
                            {
                                billingPoint = 3;
                                JavaCommunication.Instance.Purchase(3, UpdateCoin);
                            }
                        }
                        else
                        {
                            if (GameFlow.Pay(2, GetLevelUpCoin(selectedRoleID), 0))
                            {
                                RoleAssetmanager.Instance.LevelUp(selectedRoleID);
                            }
                            else
                            {
                                billingPoint = 7;
                                JavaCommunication.Instance.Purchase(7, UpdateCoin);
                            }
                        }
                    }
                }
                // The task counts a level-up only once it is paid for.
                if (SaveDataManager.getRoleLevel(selectedRoleID) > oldLevel)
                    GlobalEvent.NotifySpecial(TaskData.eTaskConditionType.Resurgence, selectedRoleID);
                BtnLevelFlag = true;
            }

        }
        else if (clickedObj.name == "UI_SelRole_Unlock")
        {
            // Marks the pending action as an unlock, so OnEvent and UpdateCoin treat it as one
            // rather than a level-up.
            iPay = 0;
            IsLevelUp = false;

            if (PaytypeSprite.spriteName == "UI_Menu_coin")
            {
                // The price is taken from the UnlockCoin label set on the role click, so it must
                // hold a plain integer or int.Parse throws.
                if (GameFlow.Pay(1, int.Parse(UnlockCoin.text), 0))
                {
                    BtnUnlock.gameObject.active = false;
                    BtnUse.gameObject.active = true;
                    if (selectedRoleID == 2)
                    {
                        SaveDataManager.setRoleLevel(2, 1);
                    }
                }
                else
                {
                    billingPoint = 3;
                    JavaCommunication.Instance.Purchase(3, UpdateCoin);
                }
            }
            else if (PaytypeSprite.spriteName == "UI_Menu_Diamond")
            {
                // A diamond unlock gives level 1 to role 2 or 3. A failed payment offers pack 7
                // instead.
                if (GameFlow.Pay(2, int.Parse(UnlockCoin.text), 0))
                {
                    BtnUnlock.gameObject.active = false;
                    BtnUse.gameObject.active = true;
                    if (selectedRoleID == 3)
                    {
                        SaveDataManager.setRoleLevel(3, 1);
                    }
                    if (selectedRoleID == 2)
                    {
                        SaveDataManager.setRoleLevel(2, 1);
                    }
                }
                else
                {
                    billingPoint = 7;
                    JavaCommunication.Instance.Purchase(7, UpdateCoin);
                }
            }




        }
        else if (clickedObj.name == "UI_SelRole_Grace")
        {
            // Toggles costume 1 on or off. If costume 2 is active, neither branch matches and
            // RoleClothers stays 2.
            if (SaveDataManager.RoleClothers == 1)
            {
                SaveDataManager.RoleClothers = 0;
            }
            else if (SaveDataManager.RoleClothers == 0)
            {
                SaveDataManager.RoleClothers = 1;
            }
            UI_Menu_PreShow.Instance.RoleShow(1);
        }
        else if (clickedObj.name == "UI_SelRole_Joe")
        {
            // Toggles costume 2 in the same way. An active costume 1 is left unchanged.
            if (SaveDataManager.RoleClothers == 2)
            {
                SaveDataManager.RoleClothers = 0;
            }
            else if (SaveDataManager.RoleClothers == 0)
            {
                SaveDataManager.RoleClothers = 2;
            }
            UI_Menu_PreShow.Instance.RoleShow(2);
        }
        else if (clickedObj.name == "UI_SelRole_Change")
        {
            // Clears any effect object and redraws the pet before the role model is swapped.
            resetPetAndRole();
            // Alternates between playing the transformation for selectedRoleID and showing the
            // normal model.
            if (ChangeFlag == 0)
            {
                UI_Menu_PreShow.Instance.ShowRoleID = selectedRoleID;
                AudioController.Instance.Play(SoundID.Role_Change, selectedRoleID, false);
                UI_Menu_PreShow.Instance.RoleTransform(selectedRoleID);
                ChangeFlag = 1;
            }
            else
            {
                UI_Menu_PreShow.Instance.RoleShow(selectedRoleID);
                ChangeFlag = 0;
            }
            
        }

        // Refreshes the level-up cost, button state and stat sliders for whatever role is now
        // selected.
        GetLevelUpCoin(selectedRoleID);
    }

    /// <summary>
    /// Redraws the pet for the chosen slot and destroys one object tagged Effect, the first that
    /// FindGameObjectWithTag returns.
    /// </summary>
    public void resetPetAndRole()
    {
        int pos = SaveDataManager.CurrentChoseButton;
        int petID = SaveDataManager.getPetIDInPos(pos);
        UI_Menu_PreShow.Instance.PetShow(petID, pos);

        if (GameObject.FindGameObjectWithTag("Effect") != null)
        {
            GameObject.Destroy(GameObject.FindGameObjectWithTag("Effect"));
        }
    }

    protected override void OnShow()
    {
        base.OnShow();
        // Notifies AudioRolePauseBtn with 0 on open. The Use and Return clicks send 1.
        UIManager.UIEventNotify(UIEventType.AudioRolePauseBtn, 0);
        UI_Menu_PreShow.Instance.RoleShow(SaveDataManager.CurrentRoleID);

        int pos = SaveDataManager.CurrentChoseButton;
        int petID = SaveDataManager.getPetIDInPos(pos);
        UI_Menu_PreShow.Instance.PetShow(petID, pos);
        UIManager.UIEventNotify(UIEventType.UIMenuPart, false);
        // Saved ids above 100 are not one of the three selectable roles, so the panel falls back
        // to role 1.
        if (SaveDataManager.CurrentRoleID > 100)
        {
            GetLevelUpCoin(1);
        }
        else
        {
            GetLevelUpCoin(SaveDataManager.CurrentRoleID);
        }
        DefaultSelRole();
        Debuger.Log(SaveDataManager.CurrentRoleID);
        // Hidden on open. It reappears only when a locked role 2 or 3 is clicked.
        BtnUnlock.gameObject.active = false;

        BtnLevelFlag = true;

        if (SaveDataManager.CurrentRoleID == 1)
        {
            RoleName.spriteName = "UI_SelRole_GraceIcon";
        }
        else if (SaveDataManager.CurrentRoleID == 2)
        {
            RoleName.spriteName = "UI_SelRole_JoeIcon";
        }
        else if (SaveDataManager.CurrentRoleID == 3)
        {
            RoleName.spriteName = "UI_SelRole_AijiIcon";
        }

        // Checks the toggle for the saved role and unchecks the other two. A saved id of 4, which
        // DefaultSelRole does handle, unchecks all three and leaves selectedRoleID unchanged.
        if (SaveDataManager.CurrentRoleID < 100)
        {
            for (int i = 1; i < 4; i++)
            {
                if (SaveDataManager.CurrentRoleID == i)
                {
                    selectedRoleID = SaveDataManager.CurrentRoleID;
                    roleshow[SaveDataManager.CurrentRoleID - 1].GetComponent<UIToggle>().isChecked = true;
                }
                else
                {
                    roleshow[i - 1].GetComponent<UIToggle>().isChecked = false;
                }
            }
        }
        else
        {
            // For ids above 100 the screen starts on role 1 and shows its model.
            selectedRoleID = 1;
            roleshow[0].GetComponent<UIToggle>().isChecked = true;
            UI_Menu_PreShow.Instance.RoleShow(1);
        }

        // While role 3 is still locked, opening the screen shows the SuperValue gift. Analytics
        // events are sent when it is shown, when the callback returns and again when bought is
        // true.
        if (SaveDataManager.getRoleLevel(3) < 1)
        {
            JavaCommunication.Instance.OnTDEvent("推送效果", "界面推送", "人物界面超值礼包推送次数");
            UI_Gift.Show("SuperValue", (bought) =>
            {
                JavaCommunication.Instance.OnTDEvent("推送效果", "界面推送", "人物界面超值礼包反馈次数");
                if (bought)
                {
                    JavaCommunication.Instance.OnTDEvent("推送效果", "界面推送", "人物界面超值礼包购买次数");
                }
            });
        }
    }

    /// <summary>
    /// Sends UIMenuPart true on hide, undoing the false sent in OnShow.
    /// </summary>
    protected override void OnHide()
    {
        base.OnHide();
        UIManager.UIEventNotify(UIEventType.UIMenuPart, true);
    }

    /// <summary>
    /// Recomputes the level-up panel for currid and returns the cost. It first resets IsLevelUp and
    /// IsCoin to true, then lets the cap and lock checks clear IsLevelUp, and finally redraws the
    /// stat sliders.
    /// </summary>
    public int GetLevelUpCoin(int currid)
    {
        IsLevelUp = true;
        IsCoin = true;
        // The level is parsed back from this label for the comparisons and for RoleProShow below.
        CurrentLevel.text = RoleAssetmanager.Instance.GetRoleLevel(currid).ToString();
        int LevlUpper = RoleAssetmanager.Instance.GetLevelUpper(currid);
        LVUpper.text = LevlUpper.ToString();

        // Below the cap, SetRoleLevelUpNumber sets the price and currency. At or above the cap the
        // button is disabled and only the max marker stays visible.
        if (int.Parse(CurrentLevel.text) < LevlUpper)
        {
           
            SetRoleLevelUpNumber(currid, int.Parse(CurrentLevel.text));
        }
        else if (int.Parse(CurrentLevel.text) >= LevlUpper)
        {
            IsLevelUp = false;
            RoleLvUpBtn.isEnabled = false;
            LevelCoin.gameObject.SetActive(false);
            RoleLvUpLock.gameObject.SetActive(false);
            RoleLvUpMax.gameObject.SetActive(true);
            RoleLvUpSp.gameObject.SetActive(false);
            RoleLvUpTpye.gameObject.SetActive(false);
        }
        // A level of 0 in the save data overrides the above with the lock icon and an enabled
        // button. That button then leads into the unlock path of the BtnLevel click.
        if (SaveDataManager.getRoleLevel(currid) == 0)
        {
            IsLevelUp = false;
            RoleLvUpBtn.isEnabled = true;
            LevelCoin.gameObject.SetActive(false);
            RoleLvUpLock.gameObject.SetActive(true);
            RoleLvUpMax.gameObject.SetActive(false);
            RoleLvUpSp.gameObject.SetActive(false);
            RoleLvUpTpye.gameObject.SetActive(false);
        }

        RoleProShow(currid, int.Parse(CurrentLevel.text));
        // At the cap or when locked this is the cost left over from an earlier
        // SetRoleLevelUpNumber call.
        return LevelUpCoinCount;
    }

    /// <summary>
    /// Shows the cost widgets and sets LevelUpCoinCount and IsCoin from a three-tier price table
    /// per role. Levels 1 to 9 and 10 to 19 are paid in coins, and any other level, including 0,
    /// falls into the diamond tier.
    /// </summary>
    public void SetRoleLevelUpNumber(int roleID, int level)
    {

        RoleLvUpBtn.isEnabled = true;
        LevelCoin.gameObject.SetActive(true);
        RoleLvUpLock.gameObject.SetActive(false);
        RoleLvUpMax.gameObject.SetActive(false);
        RoleLvUpSp.gameObject.SetActive(true);
        RoleLvUpTpye.gameObject.SetActive(true);

        // Role ids other than 1 to 3 match no case, so the widgets are shown but the previous cost
        // and currency remain.
        switch (roleID)
        {
            case 1:
                if (level >= 1 && level <= 9)
                {
                    // Role 1 tier 1: 200 coins plus 100 per level, so level 5 costs 600.
                    LevelUpCoinCount = 200 + (level - 1) * 100;
                    LevelCoin.text = LevelUpCoinCount.ToString();
                    RoleLvUpTpye.spriteName = "UI_Menu_coin";
                    IsCoin = true;
                }
                else if (level > 9 && level <= 19)
                {
                    // Role 1 tier 2: level 12 costs 1500 + 2 × 500 = 2500 coins.
                    LevelUpCoinCount = 1500 + (level - 10) * 500;
                    LevelCoin.text = LevelUpCoinCount.ToString();
                    RoleLvUpTpye.spriteName = "UI_Menu_coin";
                    IsCoin = true;
                }
                else
                {
                    // Role 1 diamond tier: level 22 costs 25 + 2 × 5 = 35 diamonds.
                    LevelUpCoinCount = 25 + (level - 20) * 5;
                    LevelCoin.text = LevelUpCoinCount.ToString();
                    
                    RoleLvUpTpye.spriteName = "UI_Menu_Diamond";
                    IsCoin = false;
                }
                break;
            case 2:
                if (level >= 1 && level <= 9)
                {
                    // Role 2 tiers: 300 + 150 per level, then from 2000 in steps of 1000, then 30
                    // diamonds plus 10 per level past 20. Level 10 costs 2000.
                    LevelUpCoinCount = 300 + (level - 1) * 150;
                    LevelCoin.text = LevelUpCoinCount.ToString();
                    RoleLvUpTpye.spriteName = "UI_Menu_coin";
                    IsCoin = true;
                }
                else if (level > 9 && level <= 19)
                {
                    LevelUpCoinCount = 2000 + (level - 10) * 1000;
                    LevelCoin.text = LevelUpCoinCount.ToString();
                    RoleLvUpTpye.spriteName = "UI_Menu_coin";
                    IsCoin = true;
                }
                else
                {
                    LevelUpCoinCount = 30 + (level - 20) * 10;
                    LevelCoin.text = LevelUpCoinCount.ToString();
                    RoleLvUpTpye.spriteName = "UI_Menu_Diamond";
                    IsCoin = false;
                }
                break;
            case 3:
                if (level >= 1 && level <= 9)
                {
                    // Role 3 tiers: 400 + 200 per level, then 3500 + 1500 per level past 10 (level
                    // 19 costs 17000), then 40 diamonds plus 10 per level past 20.
                    LevelUpCoinCount = 400 + (level - 1) * 200;
                    LevelCoin.text = LevelUpCoinCount.ToString();
                    RoleLvUpTpye.spriteName = "UI_Menu_coin";
                    IsCoin = true;
                }
                else if (level > 9 && level <= 19)
                {
                    LevelUpCoinCount = 3500 + (level - 10) * 1500;
                    LevelCoin.text = LevelUpCoinCount.ToString();
                    RoleLvUpTpye.spriteName = "UI_Menu_coin";
                    IsCoin = true;
                }
                else
                {
                    LevelUpCoinCount = 40 + (level - 20) * 10;
                    LevelCoin.text = LevelUpCoinCount.ToString();
                    RoleLvUpTpye.spriteName = "UI_Menu_Diamond";
                    IsCoin = false;
                }
                break;
        }
    }

    /// <summary>
    /// Plays the slide-in tween for the saved role's entry and reverses all the others. Ids 1 to 4
    /// are handled and any other id leaves the tweens untouched.
    /// </summary>
    private void DefaultSelRole()
    {
        if (SaveDataManager.CurrentRoleID == 1)
        {
            roleshow[0].GetComponent<TweenPosition>().PlayForward();
            for (int i = 0; i < roleshow.Length; i++)
            {
                if (i != 0)
                {
                    roleshow[i].GetComponent<TweenPosition>().PlayReverse();
                }
            }
        }
        else if (SaveDataManager.CurrentRoleID == 2)
        {
            roleshow[1].GetComponent<TweenPosition>().PlayForward();
            for (int i = 0; i < roleshow.Length; i++)
            {
                if (i != 1)
                {
                    roleshow[i].GetComponent<TweenPosition>().PlayReverse();
                }
            }
        }
        else if (SaveDataManager.CurrentRoleID == 3)
        {
            roleshow[2].GetComponent<TweenPosition>().PlayForward();
            for (int i = 0; i < roleshow.Length; i++)
            {
                if (i != 2)
                {
                    roleshow[i].GetComponent<TweenPosition>().PlayReverse();
                }
            }
        }
        else if (SaveDataManager.CurrentRoleID == 4)
        {
            roleshow[3].GetComponent<TweenPosition>().PlayForward();
            for (int i = 0; i < roleshow.Length; i++)
            {
                if (i != 3)
                {
                    roleshow[i].GetComponent<TweenPosition>().PlayReverse();
                }
            }
        }
    }
    /// <summary>
    /// Purchase callback. A result of 0 credits the pack chosen by billingPoint and adds its amount
    /// to Recharge. Packs 0 to 3 give coins, and packs 4 to 7 give 40, 80, 140 or 580 diamonds. It
    /// only credits currency; the unlock or level-up that failed is not repeated.
    /// </summary>
    public void UpdateCoin(int result)
    {
        if (result == 0)
        {
            if (billingPoint == 0)
            {
                SaveDataManager.CoinCount = SaveDataManager.CoinCount + 8000;
                SaveDataManager.Recharge = SaveDataManager.Recharge + 4;
            }
            else if (billingPoint == 1)
            {
                SaveDataManager.CoinCount = SaveDataManager.CoinCount + 20000;
                SaveDataManager.Recharge = SaveDataManager.Recharge + 6;
            }
            else if (billingPoint == 2)
            {
                SaveDataManager.CoinCount = SaveDataManager.CoinCount + 28000;
                SaveDataManager.Recharge = SaveDataManager.Recharge + 9;
            }
            else if (billingPoint == 3)
            {
                SaveDataManager.CoinCount = SaveDataManager.CoinCount + 120000;
                SaveDataManager.Recharge = SaveDataManager.Recharge + 29;
                // The extra analytics event is logged only when IsLevelUp is still true as the
                // callback runs.
                if (IsLevelUp)
                {
                    JavaCommunication.Instance.OnTDEvent("计费点购买情况", "29元金币购买次数", "人物升级不足购买");
                }
            }
            else if (billingPoint == 4)
            {
                SaveDataManager.DiamondCount = SaveDataManager.DiamondCount + 40;
                SaveDataManager.Recharge = SaveDataManager.Recharge + 4;
            }
            else if (billingPoint == 5)
            {
                SaveDataManager.DiamondCount = SaveDataManager.DiamondCount + 80;
                SaveDataManager.Recharge = SaveDataManager.Recharge + 6;
            }
            else if (billingPoint == 6)
            {
                SaveDataManager.DiamondCount = SaveDataManager.DiamondCount + 140;
                SaveDataManager.Recharge = SaveDataManager.Recharge + 9;
            }
            else if (billingPoint == 7)
            {
                SaveDataManager.DiamondCount = SaveDataManager.DiamondCount + 580;
                SaveDataManager.Recharge = SaveDataManager.Recharge + 29;
                // For pack 7 the event depends on IsLevelUp first, then on selectedRoleID for an
                // unlock purchase.
                if (IsLevelUp)
                {
                    JavaCommunication.Instance.OnTDEvent("计费点购买情况", "29元钻石购买次数", "人物升级不足购买");
                }
                else if(selectedRoleID == 2)
                {
                    JavaCommunication.Instance.OnTDEvent("计费点购买情况", "29元钻石购买次数", "人物界面购买智智龟");
                }
                else if (selectedRoleID == 3)
                {
                    JavaCommunication.Instance.OnTDEvent("计费点购买情况", "29元钻石购买次数", "人物升级不足购买");
                }
            }
            // Tells other screens to refresh their currency display after any successful pack.
            UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
           
        }
        else
        {
            // Any non-zero result shows the recharge-failure tip and credits nothing.
            UI_TipFrame_Alone.ShowTip("充值提示", "充值失败,请重新尝试 !", null);
        }
    }
}
