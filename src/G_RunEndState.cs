using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// End of a run. With showReward the coins are banked (the coin bar refreshed), the high score kept
/// and UI_Balance shown; the player, pets, segments and level objects are always removed.
/// </summary>
public class G_RunEndState : FSMState<GameFlow>
{
    public bool showReward = false;

    public G_RunEndState(long id)
        : base(id)
    {
    }

    public override void Enter(GameFlow owner)
    {
        base.Enter(owner);
        UIManager.Instance.CloseUI("UI_Main");
        if (showReward)
        {
            showReward = false;
            TurnData data = owner.OneTurnData;
            SaveDataManager.CoinCount += data.coins;
            UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
            if (data.score > SaveDataManager.HighScore)
                SaveDataManager.HighScore = data.score;

            Dictionary<string, int> result = new Dictionary<string, int>();
            result["finalScore"] = data.score;
            result["finalMeter"] = data.meters;
            result["highScore"] = SaveDataManager.HighScore;
            result["goldCoin"] = data.coins;
            UIManager.Instance.ShowUI("UI_Balance", result);
        }

        PlayerBehaviour pb = owner.LocalPlayerObj.GetComponent<PlayerBehaviour>();
        for (int i = 0; i < pb.FollowPets.Length; i++)
        {
            if (pb.FollowPets[i] != null)
                Object.Destroy(pb.FollowPets[i].gameObject);
        }
        Object.Destroy(owner.LocalPlayerObj);
        owner.LocalPlayerObj = null;
        SceneAssetManager.Instance.Clear();
        ScenceInteractObjectManager.Instance.Clear();
        // Items made during the run (stomp coins, random-block drops, missiles) sit outside the manager's root.
        foreach (ScenceInteractItem item in Object.FindObjectsOfType<ScenceInteractItem>())
            Object.Destroy(item.gameObject);
    }
}
