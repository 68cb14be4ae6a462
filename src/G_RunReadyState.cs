using UnityEngine;

/// <summary>
/// Prepares a run: new counters, a fresh endless mode, the chosen role and pet, then the endless mode.
/// </summary>
public class G_RunReadyState : FSMState<GameFlow>
{
    public G_RunReadyState(long id)
        : base(id)
    {
    }

    public override void Enter(GameFlow owner)
    {
        base.Enter(owner);
        owner.OneTurnData = new TurnData();
        (owner.GetState((long)GameState.EndlessMode) as G_EndlessMode).Reset();
        // 接力角色只在本局有效
        SaveDataManager.RelayRoleID = 0;

        PlayerBehaviour pb = owner.CreateLocalPlayerByRoleID(SaveDataManager.CurrentRoleID).GetComponent<PlayerBehaviour>();
        int petId = SaveDataManager.getPetIDInPos(SaveDataManager.CurrentChoseButton);
        if (petId != 0)
        {
            pb.FollowPets[0] = owner.CreatePetByID(petId).GetComponent<PetBehaviour>();
        }

        UIManager.Instance.CloseUI("UI_Ready");
        owner.SetState((long)GameState.EndlessMode);
    }
}
