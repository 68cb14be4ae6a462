using UnityEngine;
/// <summary>
/// Bounces up at jumpSpeed; back to running once grounded on the way down.
/// </summary>
public class P_JumpState : P_BaseState
{
    private float jumpSpeed;
    public P_JumpState(long id, float speed) :
        base(id)
    {
        this.jumpSpeed = speed;
    }
    public override void Enter(UnitBehaviour owner)
    {
        base.Enter(owner);
        owner.JumpingFlag++;
        owner.PawnContorl.fallSpeed = -this.jumpSpeed;
        owner.AnimStats.JumpAnimation();
    }
    public override void Run(UnitBehaviour owner)
    {
        base.Run(owner);
        if (owner.PawnContorl.isGrounded && owner.PawnContorl.fallSpeed >= 0)
            owner.SetState(UnitBehaviour.RUN);
    }
}
