using UnityEngine;

/// <summary>
/// The local player: its pets, the boss it fights, points, death and model swaps. Each state
/// change is copied to GameFlow.LocalPlayerStatus.
/// </summary>
public class PlayerBehaviour : UnitBehaviour
{
    public const long State_Jump = (long)PlayerState.eJump_1;
    public const long State_InAir_At0 = (long)PlayerState.eJump_2;
    public const long State_Jump2 = (long)PlayerState.eJumpFly;
    public const long State_Falling = (long)PlayerState.eFall;
    public const long State_HitOrgan = (long)PlayerState.eFallForce;
    public const long State_PathMoveLock = (long)PlayerState.eMoveTo;
    public const long State_TravelFast = (long)PlayerState.eTimetravel;

    public PetBehaviour[] FollowPets = new PetBehaviour[4];
    public BossBehaviour FightingBoss = null;
    private GameObject model = null;

    /// <summary>
    /// A relay sits on the GameFlow object, a ghost on the player, while the revive lasts.
    /// </summary>
    public bool RelayOrGhostState
    {
        get { return GameFlow.Instance.GetComponent<RelayControl>() != null || GetComponent<GhostControl>() != null; }
    }

    public override void SetState(long id)
    {
        base.SetState(id);
        GameFlow.Instance.LocalPlayerStatus = (int)CurrentState;
    }

    /// <summary>
    /// The points reach the run through ShowPoints (UI_Main adds them), as a stomp's do.
    /// </summary>
    public void EatCoin(ScenceInteractItem item, int points)
    {
        UIManager.UIEventNotify(UIEventType.ShowPoints, points);
    }

    public void Dead()
    {
        if (CurrentState != (long)PlayerState.eDead)
            SetState((long)PlayerState.eDead);
    }

    /// <summary>
    /// Replaces the model child with the model child of Resources/Role/modelName.
    /// </summary>
    public void ChangePlayerModel(string modelName)
    {
        GameObject prefab = Resources.Load("Role/" + modelName) as GameObject;
        if (model == null)
            model = transform.GetChild(0).gameObject;
        Destroy(model);
        GameObject source = prefab.transform.GetChild(0).gameObject;
        model = Object.Instantiate(source) as GameObject;
        model.name = source.name;
        model.transform.parent = transform;
        model.transform.localPosition = Vector3.zero;
    }
}
