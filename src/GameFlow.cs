using UnityEngine;
using GameCommon;

/// <summary>
/// The start of the game, on the start prefab's root: owns the game-mode states (GameState ids),
/// the local player and the run's counters.
/// </summary>
public class GameFlow : MonoBehaviour
{
    public static GameFlow Instance = null;

    public GameObject LocalPlayerObj = null;
    public int LocalPlayerStatus = 0;   //当前玩家的PlayerState
    public TurnData OneTurnData = new TurnData();

    private FSMachine<GameFlow> fsm = new FSMachine<GameFlow>(-1);
    public long CurrentState
    {
        get { return fsm.CurrentState; }
    }

    void Awake()
    {
        Instance = this;
        fsm.Add(new FSMState<GameFlow>((long)GameState.Start));
        fsm.Add(new G_RunReadyState((long)GameState.RunReady));
        fsm.Add(new G_EndlessMode((long)GameState.EndlessMode));
        fsm.Add(new G_RunEndState((long)GameState.RunEnd));
        fsm.Add(new G_BossMode((long)GameState.BossMode));
    }

    void Start()
    {
        SetState((long)GameState.Start);
        UIManager.Instance.ShowUI("UI_Menu");
    }

    void Update()
    {
        fsm.Run(this);
    }

    public FSMState<GameFlow> GetState(long id)
    {
        return fsm.Get(id);
    }

    /// <summary>
    /// Exit the current state, then Enter the new one. An Enter may switch again (RunReady does).
    /// </summary>
    public void SetState(long id)
    {
        if (!fsm.Set(this, id))
            Debuger.Log("GameFlow: no state " + (GameState)id);
    }

    /// <summary>
    /// payType 1 = coins, 2 = diamonds. Returns false, and with tip 1 tells the player, when short.
    /// A spend refreshes the coin bar (UpdataCoinData).
    /// </summary>
    public static bool Pay(int payType, int amount, int tip)
    {
        if (payType == 1)
        {
            if (SaveDataManager.CoinCount >= amount)
            {
                SaveDataManager.CoinCount -= amount;
                UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
                return true;
            }
            if (tip == 1)
                UI_TipFrame_Alone.ShowTip("提示", "金币不足!");
        }
        else if (payType == 2)
        {
            if (SaveDataManager.DiamondCount >= amount)
            {
                SaveDataManager.DiamondCount -= amount;
                UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
                return true;
            }
            if (tip == 1)
                UI_TipFrame_Alone.ShowTip("提示", "凤凰石不足!");
        }
        return false;
    }

    public GameObject CreateLocalPlayerByRoleID(int roleId)
    {
        string model = RoleAssetmanager.Instance.GetRoleData(roleId);
        GameObject obj = Object.Instantiate(Resources.Load("Role/" + model)) as GameObject;
        // 去掉(Clone), 碰撞体按角色名识别
        obj.name = model;
        LocalPlayerObj = obj;
        return obj;
    }

    public GameObject CreatePetByID(int id)
    {
        PetData data = DataFileManager.Instance.GetData<PetData>("Pet").Find(p => p.id == id);
        GameObject obj = Object.Instantiate(Resources.Load("Pet/" + data.resName)) as GameObject;
        obj.GetComponent<PetBehaviour>().canRevive = data.canRevive;
        return obj;
    }

    /// <summary>
    /// Boss id 0 is Boss/boss_01; it is placed 10 units ahead of the player.
    /// </summary>
    public GameObject CreateBoss(int id, object param)
    {
        GameObject obj = Object.Instantiate(Resources.Load("Boss/boss_" + (id + 1).ToString("00"))) as GameObject;
        if (LocalPlayerObj)
            obj.transform.position = LocalPlayerObj.transform.position + new Vector3(0, 0, 10);
        return obj;
    }
}
