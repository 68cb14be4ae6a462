using UnityEngine;
/// <summary>
/// Falls under gravity; back to running once grounded.
/// </summary>
public class P_FallState : P_BaseState
{
    public P_FallState(long id) :
        base(id)
    {
    }
    /// <summary>
    /// While pawn movement is off, PawnControl never updates isGrounded, so this state holds.
    /// </summary>
    public override void Enter(UnitBehaviour owner)
    {
        base.Enter(owner);
        owner.PawnContorl.isGrounded = false;//等下一次移动再判断落地
        owner.AnimStats.FallAnimation();
    }
    public override void Run(UnitBehaviour owner)
    {
        base.Run(owner);
        if (owner.PawnContorl.isGrounded)
            owner.SetState(UnitBehaviour.RUN);
    }
}
