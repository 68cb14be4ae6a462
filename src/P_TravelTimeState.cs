using UnityEngine;
/// <summary>
/// Fast travel: runs at speed (pickups may add to it) and restores the earlier speed on Exit.
/// </summary>
public class P_TravelTimeState : P_BaseState
{
    public float speed = 9f;
    private float lastSpeed;
    public P_TravelTimeState(long id) :
        base(id)
    {
    }
    public override void Enter(UnitBehaviour owner)
    {
        base.Enter(owner);
        this.lastSpeed = owner.PawnContorl.moveSpeed;
        owner.AnimStats.RunAnimation();
    }
    public override void Run(UnitBehaviour owner)
    {
        base.Run(owner);
        owner.PawnContorl.moveSpeed = this.speed;
    }
    public override void Exit(UnitBehaviour owner)
    {
        base.Exit(owner);
        owner.PawnContorl.moveSpeed = this.lastSpeed;
    }
}
