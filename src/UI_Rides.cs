/*
 * Mount shop panel: it highlights the player's current mount, shows stars, skills, description and
 * lock state for the selected mount, and lets the player equip or unlock it. The selection lives
 * in currentSelID, which OnShow takes from SaveDataManager.CurrentRideID and the Balloon (1) and
 * Dragon (2) buttons change. UseButton writes it back only for an unlocked mount, and UnLockButton
 * asks MountAssetManager to unlock it, then redraws the details. Showing the panel closes UI_Menu
 * and opens UI_Set. Hiding it reopens UI_Menu and clears every toggle's startsActive, so the next
 * show marks only the current mount.
 */
using UnityEngine;

public class UI_Rides : UIBase
{
    public UIButton[] RideButtons;
    public UIButton[] RideYellows;

    //星星
    public UIGrid StarCount;

    //专属奖励
    public UILabel RideSkillOne;
    public UILabel RideSkillTwo;

    //坐骑描述
    public UILabel RideDetails;

    //解锁按钮
    public UIButton UnlockButton;
    public UILabel UnlockProgress;
    public UILabel IsUnlock;

    /// <summary>
    /// The mount ID being viewed, which can differ from the equipped CurrentRideID until UseButton
    /// is pressed.
    /// </summary>
    private int currentSelID;

    protected override void Init()
    {
        base.Init();
    }
    protected override void OnShow()
    {
        base.OnShow();

        //获取当前坐骑
        GetCurrentRide();

        //坐骑商店位置
        gameObject.transform.localPosition = new Vector3(250.0f, 25.0f, 0);
        UIManager.Instance.CloseUI("UI_Menu");
        UIManager.Instance.ShowUI("UI_Set");

        UI_Menu_PreShow.Instance.DesCurrentRole();
        UI_Menu_PreShow.Instance.DesCurrentPet();
        UI_Menu_PreShow.Instance.MountShow(SaveDataManager.CurrentRideID, 1);
        ShowRideDetails(SaveDataManager.CurrentRideID);

        currentSelID = SaveDataManager.CurrentRideID;
    }

    public override void OnClickEventEntry(GameObject clickedObj)
    {
        if(clickedObj.name == "ReturnButton")
        {
            Hide();
        }

        if (clickedObj.name == "Balloon")
        {
            currentSelID = 1;
            UI_Menu_PreShow.Instance.MountShow(currentSelID, 1);
            ShowRideDetails(currentSelID);
        }

        if (clickedObj.name == "Dragon")
        {
            currentSelID = 2;
            UI_Menu_PreShow.Instance.MountShow(currentSelID, 1);
            ShowRideDetails(currentSelID);
        }

        if (clickedObj.name == "UseButton")
        {
            // Mount 1 needs no unlock check. The marker index is the mount ID minus one, so only
            // RideButtons[0] keeps its CurrentSel child active.
            if (currentSelID == 1)      //使用一级坐骑
            {
                SaveDataManager.CurrentRideID = 1;

                for (int i = 0 ; i <RideButtons.Length; i++)
                {
                    if (i ==0)
                    {
                        RideButtons[i].transform.FindChild("CurrentSel").gameObject.SetActive(true);
                    }
                    else
                    {
                        RideButtons[i].transform.FindChild("CurrentSel").gameObject.SetActive(false);
                    }
                }
            }


            if (currentSelID == 2)      //使用二级坐骑
            {
                // A locked mount 2 leaves CurrentRideID and the markers unchanged and only shows a
                // tip.
                if (MountAssetManager.Instance.IsUnlocked(currentSelID))
                {
                    SaveDataManager.CurrentRideID = 2;

                    for (int i = 0; i < RideButtons.Length; i++)
                    {
                        if (i == 1)
                        {
                            RideButtons[i].transform.FindChild("CurrentSel").gameObject.SetActive(true);
                        }
                        else
                        {
                            RideButtons[i].transform.FindChild("CurrentSel").gameObject.SetActive(false);
                        }
                    }
                }
                else
                {
                    UI_TipFrame.ShowTip("温馨提示", "还没有解锁,请解锁后再使用");
                }

            }
        }

        if (clickedObj.name == "UnLockButton")    //解锁当前坐骑
        {
            // The details are redrawn right after the unlock request, so the lock label and
            // progress show its outcome.
            MountAssetManager.Instance.UnlockEntry(currentSelID);
            ShowRideDetails(currentSelID);

        }
    }


    protected override void OnHide()
    {
        base.OnHide();
        UIManager.Instance.ShowUI("UI_Menu");

        for (int i = 0; i <RideButtons.Length; i++)
        {
            RideButtons[i].GetComponent<UIToggle>().startsActive = false;
        }
    }



    public  void GetCurrentRide()
    {
        // The button index is the mount ID minus one, so CurrentRideID must be at least 1 and
        // within RideButtons. Only the matching RideYellows entry is made visible.
        int index = SaveDataManager.CurrentRideID -1;
        RideButtons[index].GetComponent<UIToggle>().startsActive = true;
        RideButtons[index].transform.FindChild("CurrentSel").gameObject.SetActive(true);

        for (int i = 0; i <RideYellows.Length; i++)
        {
            if (i ==index)
            {
                RideYellows[i].gameObject.SetActive(true);
            }
            else
            {
                RideYellows[i].gameObject.SetActive(false);
            }
        }

    }

    public void ShowRideDetails(int id)
    {
        ShowStar(id);
        ShowLocked(id);
        ShowSkill(id);
        ShowDesc(id);
    }

    public void ShowStar(int id)
    {
        // Hides the first five star children, then centres the grid by shifting it 22 units left
        // for each star beyond one (3 stars → x = -44). It then turns on that many stars and asks
        // the grid to reposition.
        for (int i = 0; i < 5; i++)
        {
            StarCount.GetChild(i).gameObject.SetActive(false);
        }
        switch (MountAssetManager.Instance.GetMountStar(id))
        {
            case 1: StarCount.transform.localPosition = new Vector3(0, 1, 0); break;
            case 2: StarCount.transform.localPosition = new Vector3(-22.0f, 1, 0); break;
            case 3: StarCount.transform.localPosition = new Vector3(-44.0f, 1, 0); break;
            case 4: StarCount.transform.localPosition = new Vector3(-66.0f, 1, 0); break;
            case 5: StarCount.transform.localPosition = new Vector3(-88.0f, 1, 0); break;
            default: break;
        }

        for (int j = 0; j < MountAssetManager.Instance.GetMountStar(id); j++)
        {
            StarCount.GetChild(j).gameObject.SetActive(true);
            StarCount.repositionNow = true;
        }
    }

    public void ShowLocked(int id)
    {
        // An unlocked mount clears the progress text and centres the label; a locked one shows the
        // unlock condition and raises the label by 12 units.
        if (MountAssetManager.Instance.IsUnlocked(id))
        {
            UnlockProgress.text = string.Empty;
            IsUnlock.text = "已解锁";
            IsUnlock.transform.localPosition = Vector3.zero;
        }
        else
        {
            UnlockProgress.text = MountAssetManager.Instance.GetUnlockCondition(id);
            IsUnlock.text = "解锁";
            IsUnlock.transform.localPosition = new Vector3(0, 12,0);
        }
    }

    public void ShowSkill(int id)
    {
        RideSkillOne.text = string.Empty;
        RideSkillTwo.text = string.Empty;

        // GetMountSkill is read at indices 0 and 1; any skill type other than None or FlySuckCoin
        // leaves its label empty, as cleared above.
        switch (MountAssetManager.Instance.GetMountSkill(id)[0])
        {
            case GameCommon.MountData.eMountSkillType.None: RideSkillOne.text = "暂无"; break;
            case GameCommon.MountData.eMountSkillType.FlySuckCoin: RideSkillOne.text = "飞行时吸取金币"; break;
            default: break;
        }
        switch (MountAssetManager.Instance.GetMountSkill(id)[1])
        {
            case GameCommon.MountData.eMountSkillType.None: RideSkillTwo.text = "暂无"; break;
            case GameCommon.MountData.eMountSkillType.FlySuckCoin: RideSkillTwo.text = "飞行时吸取金币"; break;
            default: break;
        }
    }

    public void ShowDesc(int id)
    {
        RideDetails.text = MountAssetManager.Instance.GetMountDetails(id);
    }
}
