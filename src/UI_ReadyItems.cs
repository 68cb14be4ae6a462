/*
 * A single prop entry in the pre-run grid: it shows the prop's name, price, owned count and
 * currency, and handles its own buy button. A purchase goes through GameFlow.Pay, using the price
 * parsed from the price label. Ordinary props add one to their stored count. The random prop rolls
 * one number from 1 to 99 and passes it to both RandomPros and RandomIntegral. A BuyResult event
 * handler repeats these grants according to iPay and then resets it to -1.
 */
using UnityEngine;

public class UI_ReadyItems : UIBase
{

    public UILabel ProName;
    public UILabel ProPrice;
    public UISprite Spritename;
    public UILabel ProCount;
    public UISprite Paytype;
    public string thisProtype;
    /// <summary>
    /// The payment a purchase result is taken for; -1 until a purchase sets it, and again after.
    /// </summary>
    public int iPay = -1;

    int[] RandomProsID = new int[] { 1, 2, 3, 4, 5, 6,7,8,9,10,11 };
    /// <summary>
    /// Cumulative thresholds, paired by index with RandomProsID: a roll maps to the first entry
    /// whose threshold is above it. So 1–14 gives ID 1, 15–24 ID 2, 50–56 ID 6 and 90–99 ID 11.
    /// </summary>
    int[] RandomProWeight = new int[] { 15, 25, 35, 40, 50, 57, 60,75,83,90,100 };  //产生随机数为1-100
    
    void Awake()
    {
    }
    protected override void OnShow()
    {

        base.OnShow();
        Spritename.spriteName = thisProtype;
		UpdateProData();

		// Registered on every show; OnEvent reacts to any BuyResult using whatever value iPay
		// holds at that moment.
		UIManager.RegisterUIEventHander(UIEventType.BuyResult, OnEvent);
    }

    void OnEvent(UIEventType eventType, object param)
    {
        if (iPay == 0)
        {
            
            // Unity's integer Random.Range excludes its upper bound, so the roll is 1 to 99 and
            // always falls below the last threshold of 100.
            int RandomWeight = Random.Range(1, 100);
            SaveDataManager.RandomProp++;
            TmpSaveData.buyRandomProp++;
            GlobalEvent.NotifySpecial(GameCommon.TaskData.eTaskConditionType.RandomItem,0);
            RandomPros(RandomWeight);
            RandomIntegral(RandomWeight);
        }
        if (iPay == 1)
        {
            ItemsAssetManageer.Instance.AddItemsCount(thisProtype);
        }
        if (iPay == 2)
        {
            ItemsAssetManageer.Instance.AddItemsCount(thisProtype);
        }
        // Back to -1, which matches no branch, so a later BuyResult with no new purchase grants
        // nothing.
        iPay = -1;
		UpdateProData();
    }

    public override void OnClickEventEntry(GameObject clickedObj)
    {
       
        base.OnClickEventEntry(clickedObj);
        if (clickedObj.name == "UI_Ready_Buy")
        {
            // The currency icon set by UI_ReadyItems's owner screen decides the payment: coin
            // calls Pay with 1, diamond with 2. ProPrice.text must hold a plain integer, or
            // int.Parse throws.
            if (Paytype.spriteName == "UI_Menu_coin")
            {
                if (GameFlow.Pay(1, int.Parse(ProPrice.text),1))
                {
                    // A random prop bought with coins is granted right here, and the same roll
                    // drives both the prop and the score bonus.
                    if (thisProtype == "RandomPro")
                    {
                        int RandomWeight = Random.Range(1, 100);
                        SaveDataManager.RandomProp++;
                        TmpSaveData.buyRandomProp++;
                        GlobalEvent.NotifySpecial(GameCommon.TaskData.eTaskConditionType.RandomItem, 1);
                        RandomPros(RandomWeight);
                        RandomIntegral(RandomWeight);
                        JavaCommunication.Instance.OnTDEvent("道具购买与使用", "道具购买与使用", "随机道具购买次数");
                    }
                    else
                    {
                        iPay = 1;
                        ItemsAssetManageer.Instance.AddItemsCount(thisProtype);
                    }
                }
            }
            else if (Paytype.spriteName == "UI_Menu_Diamond")
            {
                if (GameFlow.Pay(2, int.Parse(ProPrice.text),1))
                {
                    iPay = 2;
                    ItemsAssetManageer.Instance.AddItemsCount(thisProtype);
                }
            }
            UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
            UpdateProData();
        }
	}

    public void UpdateProData()
    {
        Debuger.Log("更新各个道具数量数据" + thisProtype);
        // Random props leave their label unchanged because they have no stored count.
        if (thisProtype == "RandomPro")
        {
        }
        else if (thisProtype == "ProtectionPro")
        {
            ProCount.text = "X " + SaveDataManager.ProtectionProCount.ToString();
        }
        else if (thisProtype == "StartAddSpeedPro")
        {
            ProCount.text = "X " + SaveDataManager.StartAddSpeedProCount.ToString();
        }
        else if (thisProtype == "MagentPro")
        {
            ProCount.text = "X " + SaveDataManager.MagentProoCount.ToString();
        }
        else if (thisProtype == "RolerelayPro")
        {
            ProCount.text = "X " + SaveDataManager.RolerelayProCount.ToString();
        }
        else if (thisProtype == "GhostDrugPro")
        {
            ProCount.text = "X " + SaveDataManager.GhostDrugProCount.ToString();
        }
    }

    /// <summary>
    /// IDs 1–4 set a coin bonus (roll 20 → ID 2 → 0.3), IDs 5–8 add one start-speed prop, and IDs
    /// 9–11 each add one of the other props. The return value is the coin bonus, which keeps its
    /// earlier value when the roll grants an item.
    /// </summary>
    float RandomPros(int RandomWeight)
    {
        int RandomID = 0;

        for (int i = 0; i < RandomProWeight.Length; i++)
        {
            if (RandomWeight < RandomProWeight[i])
            {
                RandomID = RandomProsID[i];
                break;
            }
        }
        string RandomPropsName = string.Empty;
        if (RandomID <= 1)
        {
            ItemsAssetManageer.Coinbonus = 0.1f;
            RandomPropsName = "金币+10%";
        }
        else if (RandomID <= 2)
        {
            ItemsAssetManageer.Coinbonus = 0.3f;
            RandomPropsName = "金币+30%";
        }
        else if (RandomID <= 3)
        {
            ItemsAssetManageer.Coinbonus = 0.5f;
            RandomPropsName = "金币+50%";
        }
        else if (RandomID <= 4)
        {
            ItemsAssetManageer.Coinbonus = 1.0f;
            RandomPropsName = "金币+100%";
        }
        else if (RandomID <= 8)
        {
            SaveDataManager.StartAddSpeedProCount++;
            RandomPropsName = "开局加速X1";

           
        }
        else if (RandomID <= 9)
        {
            SaveDataManager.MagentProoCount++;
            RandomPropsName = "吸铁石X1";
        }
        else if (RandomID <= 10)
        {
            SaveDataManager.RolerelayProCount++;
            RandomPropsName = "角色接力X1";
        }
        else if (RandomID <= 11)
        {
            SaveDataManager.GhostDrugProCount++;
            RandomPropsName = "幽灵药剂X1";

        }
        // After the tip, the static UI_Ready.UpdataPros refreshes every grid count, because the
        // granted item may belong to another entry.
        UI_TipFrame_Alone.ShowTip("随机道具", "恭喜您获得：" + RandomPropsName,null);
        UI_Ready.UpdataPros();
            return ItemsAssetManageer.Coinbonus ;
    }
        
    /// <summary>
    /// Uses the same table as RandomPros, so the score bonus is tied to the same roll. IDs up to 5
    /// (rolls 1–49) give 0.1, ID 6 gives 0.2 and ID 7 gives 0.3; higher IDs leave Integralbonus
    /// unchanged. For example, roll 52 gives a start-speed prop plus 0.2.
    /// </summary>
    float RandomIntegral(int RandomWeight)
        {
            int RandomID = 0;

            for (int i = 0; i < RandomProWeight.Length; i++)
            {
                if (RandomWeight < RandomProWeight[i])
                {
                    RandomID = RandomProsID[i]; break;
                }
            }

            if (RandomID <= 5)
            {
                ItemsAssetManageer.Integralbonus = 0.1f;

            }
            else if (RandomID <= 6)
            {
                ItemsAssetManageer.Integralbonus = 0.2f;
            }
            else if (RandomID <= 7)
            {
                ItemsAssetManageer.Integralbonus = 0.3f;
            }
            return ItemsAssetManageer.Integralbonus;
        }
    
	void Start ()
    {

	}
	
	void Update ()
    {

	}
}
