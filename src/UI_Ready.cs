/*
 * Pre-run screen: it lists buyable props in a scrollable grid, moves a map icon along fixed
 * waypoints, and starts the run. OnShow builds the grid items into the static griditems array
 * sized in Init, refreshes their owned counts, then puts the icon back at the position saved at
 * the last hide and tweens it to the waypoint chosen by PlayerIconShow. OnHide saves the icon
 * position before it increments that counter, so each show moves one step further. Item views call
 * the static UpdataPros to refresh every count after a random prop is granted.
 */
using System.Globalization;
using UnityEngine;

public class UI_Ready : UIBase
{

	public UIScrollBar ScrollValue;

    int ProPrices;

    /// <summary>
    /// Static and shared with UpdataPros; Init sizes it from the item count and InsItems fills it,
    /// so UpdataPros must not run before both have run.
    /// </summary>
    static GameObject[] griditems = null;
    GameObject ProGrid;

    //游戏开始出现头像以及滚动条支持其移动
    public GameObject PlayerIcon;
    
    public UISprite MapBg;
    public UILabel Mapprogress;
    /// <summary>
    /// Counts hides of this screen and is shared by all instances; the values 1 to 6 select a
    /// waypoint in PlayerIconMove, and 0 or anything above 6 falls back to the first one.
    /// </summary>
    public static int PlayerIconShow = 0;

    /// <summary>
    /// Waypoints for the map icon, indexed by PlayerIconShow minus one.
    /// </summary>
    Vector3[] Position1 = new Vector3[] { new Vector3(-127, -82, 0), new Vector3(-86, -58, 0), new Vector3(-52, -39, 0), 
    new Vector3(-18, -22, 0), new Vector3(27, 4, 0), new Vector3(70, -13, 0) };
    Vector3[] Position2 = new Vector3[] { new Vector3(150, 10, 0), new Vector3(210, -20, 0), new Vector3(283, -66, 0), new Vector3(377, -103, 0),
    new Vector3(30, 5, 0)};
    public override void OnClickEventEntry(GameObject clickedObj)
    {
        base.OnClickEventEntry(clickedObj);

        if (clickedObj.name == "UI_Ready_Go")
        {
            UIManager.UIEventNotify(UIEventType.AudioRolePauseBtn, 1);
            // Before the switch to RunReady, the revive counter is reset and the endless-mode
            // state's invincible flag is cleared, so the new run starts from those defaults.
            SaveDataManager.FitRobotRivive = 0;

            (GameFlow.Instance.GetState((long)GameState.EndlessMode) as G_EndlessMode).invincible = false;
            GameFlow.Instance.SetState((long)GameState.RunReady);
            UIManager.Instance.CloseUI("UI_Coin");

            // Sends an analytics event on each click. Each of the first ten clicks reports its own
            // ordinal: a stored 3 becomes 4 and reports the fourth game. After that every click
            // reports the same over-ten bucket while the counter keeps growing.
            if (SaveDataManager.ClickGoTimes < 10)
            {
                SaveDataManager.ClickGoTimes = SaveDataManager.ClickGoTimes + 1;
                JavaCommunication.Instance.OnTDEvent("游戏情况", "游戏局数", "开始" + SaveDataManager.ClickGoTimes + "局游戏");
            }
            else
            {
                JavaCommunication.Instance.OnTDEvent("游戏情况", "游戏局数", "开始10局以上游戏");
                SaveDataManager.ClickGoTimes = SaveDataManager.ClickGoTimes + 1;
            }

            // 点击开始游戏传入人物和宠物
            JavaCommunication.Instance.OnTDEvent("所带任务宠物组合", "人物 - 宠物", SaveDataManager.CurrentRoleID + " - " + SaveDataManager.getPetIDInPos(SaveDataManager.CurrentChoseButton));
        }
        else if (clickedObj.name == "UI_Ready_Return")
        {
            UIManager.UIEventNotify(UIEventType.AudioRolePauseBtn, 1);
            UIManager.Instance.CloseUI("UI_Ready");
            UIManager.Instance.ShowUI("UI_Menu");
        }
        else if (clickedObj.name == "UI_Ready_Up")
        {
            // Each Up or Down click moves the scroll bar by a fifth of its range. Up clamps at 0,
            // while Down resets to 0 whenever there are fewer than five items, which keeps a short
            // list at its top.
            ScrollValue.value = ScrollValue.value - 0.2f;
            if (ScrollValue.value <= 0)
                ScrollValue.value = 0;
        }
        else if (clickedObj.name == "UI_Ready_Down")
        {
            ScrollValue.value = ScrollValue.value + 0.2f;
            if (ItemsAssetManageer.Instance.GetItemsCount() < 5)
                ScrollValue.value = 0;
        }
	}

    protected override void Init()
    {
        base.Init();
        // InsItems and UpdataPros both loop up to GetItems().Count, so that count must match the
        // size given here.
        griditems = new GameObject[ItemsAssetManageer.Instance.GetItemsCount()];
    }
    protected override void OnShow()
    {
        base.OnShow();
		UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
        UIManager.UIEventNotify(UIEventType.AudioRolePauseBtn, 0);
        UIManager.Instance.CloseUI("UI_Set");

        // Build first: UpdataPros matches on the object names that InsItems sets.
        InsItems();
        UpdataPros();

        //Player图标一直朝前移动
        PlayerIconMove();
      
    }
    protected override void OnHide()
    {
        base.OnHide();
        SavePlayerIcon();
        PlayerIconShow++;
    }
    void InsItems()
    {
        ProGrid = GameObject.FindGameObjectWithTag("UI_ReadyGrid");
        UIDragScrollView s = ProGrid.GetComponentInChildren<UIDragScrollView>();
        // Items are created only while no UIDragScrollView is found under the grid; otherwise the
        // existing children are kept and only their counts are refreshed.
        if (s == null)
        {
            for (int i = 0; i < ItemsAssetManageer.Instance.GetItems().Count; i++)
            {
                griditems[i] = NGUITools.AddChild(ProGrid, AssetLoader.Instance.LoadUI("UI_Ready_Pro"));
                griditems[i].GetComponent<UI_ReadyItems>().ProPrice.text = ItemsAssetManageer.Instance.GetItems()[i].PayNum.ToString();
                griditems[i].GetComponent<UI_ReadyItems>().ProName.text = ItemsAssetManageer.Instance.GetItems()[i].Name;
                griditems[i].GetComponent<UI_ReadyItems>().thisProtype = ItemsAssetManageer.Instance.GetItems()[i].Protype;
                griditems[i].GetComponent<UI_ReadyItems>().Spritename.spriteName = griditems[i].GetComponent<UI_ReadyItems>().thisProtype;
                // The object name becomes the prop type, which the count branches here and in
                // UpdataPros match on.
                griditems[i].name = ItemsAssetManageer.Instance.GetItems()[i].Protype;
                // PayType 2 switches the currency icon to diamonds, and UI_ReadyItems reads that
                // icon to choose diamond payment; PayType 1 keeps the prefab's icon.
                if (ItemsAssetManageer.Instance.GetItems()[i].PayType == 1)
                {
                }
                else if (ItemsAssetManageer.Instance.GetItems()[i].PayType == 2)
                {
                    griditems[i].GetComponent<UI_ReadyItems>().Paytype.spriteName = "UI_Menu_Diamond";
                }

                if (griditems[i].name == "RandomPro")
                {
                    griditems[i].GetComponent<UI_ReadyItems>().ProCount.text = "  ";
                }
                else if (griditems[i].name == "ProtectionPro")
                {
                    griditems[i].GetComponent<UI_ReadyItems>().ProCount.text = "X" + SaveDataManager.ProtectionProCount.ToString();
                }
                else if (griditems[i].name == "StartAddSpeedPro")
                {
                    griditems[i].GetComponent<UI_ReadyItems>().ProCount.text = "X " + SaveDataManager.StartAddSpeedProCount.ToString();
                }
                else if (griditems[i].name == "MagentPro")
                {
                    griditems[i].GetComponent<UI_ReadyItems>().ProCount.text = "X " + SaveDataManager.MagentProoCount.ToString();
                }
                else if (griditems[i].name == "RolerelayPro")
                {
                    griditems[i].GetComponent<UI_ReadyItems>().ProCount.text = "X " + SaveDataManager.RolerelayProCount.ToString();
                }
                else if (griditems[i].name == "GhostDrugPro")
                {
                    griditems[i].GetComponent<UI_ReadyItems>().ProCount.text = "X " + SaveDataManager.GhostDrugProCount.ToString();
                }
            }
        }
    }

    void PlayerIconMove() {
    
        string[] s = SaveDataManager.CurrentPos.Split(',');  //记录人物上次在游戏结束时停止的位置
        // Parses the "x,y" string written by SavePlayerIcon; the invariant culture keeps the
        // decimal mark a dot, so it cannot clash with the comma separator.
        PlayerIcon.transform.localPosition = new Vector3(float.Parse(s[0], CultureInfo.InvariantCulture), float.Parse(s[1], CultureInfo.InvariantCulture), 0);
        // The start position is set at once, then the icon tweens over one second to its waypoint.
        // For example, PlayerIconShow 3 moves it to Position1[2] and shows 50%, and 6 also swaps
        // the map background.
        switch (PlayerIconShow)
        {
            case 1: TweenPosition.Begin(PlayerIcon, 1, Position1[0]);
                Mapprogress.text = "16%";
                break;
            case 2: TweenPosition.Begin(PlayerIcon, 1, Position1[1]);
                Mapprogress.text = "32%";
                break;
            case 3: TweenPosition.Begin(PlayerIcon, 1, Position1[2]);
                Mapprogress.text = "50%";
                break;
            case 4: TweenPosition.Begin(PlayerIcon, 1, Position1[3]);
                Mapprogress.text = "66%";
                break;
            case 5: TweenPosition.Begin(PlayerIcon, 1, Position1[4]);
                Mapprogress.text = "82%";
                break;
            case 6: TweenPosition.Begin(PlayerIcon, 1, Position1[5]);
                Mapprogress.text = "100%";
                MapBg.spriteName = "UI_Ready_Two";
                break;
            default: TweenPosition.Begin(PlayerIcon, 1, Position1[0]);
                Mapprogress.text = "16%";
                break;
        }
    }
    void SavePlayerIcon() {
        string[] s = new string[2];
        // Stores the icon's current local position, which is partway along the path if the screen
        // hides less than a second after showing.
        s[0] = PlayerIcon.transform.localPosition.x.ToString(CultureInfo.InvariantCulture);
        s[1] = PlayerIcon.transform.localPosition.y.ToString(CultureInfo.InvariantCulture);
        SaveDataManager.CurrentPos = s[0]+","+ s[1];
    
    }

    /// <summary>
    /// Rewrites the count label of each grid item from SaveDataManager, matched by object name;
    /// random props get blanks because they have no stored count.
    /// </summary>
    public static void UpdataPros() {
        for (int i = 0; i < ItemsAssetManageer.Instance.GetItems().Count; i++)
        {
            if (griditems[i].name == "RandomPro")
            {
                griditems[i].GetComponent<UI_ReadyItems>().ProCount.text = "  ";
            }
            else if (griditems[i].name == "ProtectionPro")
            {
                griditems[i].GetComponent<UI_ReadyItems>().ProCount.text = "X" + SaveDataManager.ProtectionProCount.ToString();
            }
            else if (griditems[i].name == "StartAddSpeedPro")
            {
                griditems[i].GetComponent<UI_ReadyItems>().ProCount.text = "X " + SaveDataManager.StartAddSpeedProCount.ToString();
            }
            else if (griditems[i].name == "MagentPro")
            {
                griditems[i].GetComponent<UI_ReadyItems>().ProCount.text = "X " + SaveDataManager.MagentProoCount.ToString();
            }
            else if (griditems[i].name == "RolerelayPro")
            {
                griditems[i].GetComponent<UI_ReadyItems>().ProCount.text = "X " + SaveDataManager.RolerelayProCount.ToString();
            }
            else if (griditems[i].name == "GhostDrugPro")
            {
                griditems[i].GetComponent<UI_ReadyItems>().ProCount.text = "X " + SaveDataManager.GhostDrugProCount.ToString();
            }
        }
    }
}
