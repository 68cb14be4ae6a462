using UnityEngine;
/// <summary>
/// Something else moves the unit (robot flight along a path); the pawn holds still until Exit.
/// </summary>
public class P_FlyState : P_BaseState
{
    public P_FlyState(long id) :
        base(id)
    {
    }
    public override void Enter(UnitBehaviour owner)
    {
        base.Enter(owner);
        owner.PawnContorl.enablePawnMove = false;
        owner.PawnContorl.fallSpeed = 0;
        owner.AnimStats.FlyAnimation();
    }
    public override void Exit(UnitBehaviour owner)
    {
        base.Exit(owner);
        owner.PawnContorl.enablePawnMove = true;
    }
}
