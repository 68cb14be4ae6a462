using UnityEngine;
/// <summary>
/// Spring jump along a path: the path mover carries the player and then sets the fall state; if
/// the state still holds after jumpTime, it falls by itself.
/// </summary>
public class P_JumpFlyState : P_BaseState
{
    public float jumpTime = 1f;
    private float time;
    public P_JumpFlyState(long id) :
        base(id)
    {
    }
    public override void Enter(UnitBehaviour owner)
    {
        base.Enter(owner);
        this.time = 0;
        owner.PawnContorl.enablePawnMove = false;
        owner.PawnContorl.fallSpeed = 0;
        owner.AnimStats.JumpFlyAnimation();
    }
    public override void Run(UnitBehaviour owner)
    {
        base.Run(owner);
        this.time += Time.deltaTime;
        if (this.time > this.jumpTime)
            owner.SetState(UnitBehaviour.FALL);
    }
    public override void Exit(UnitBehaviour owner)
    {
        base.Exit(owner);
        owner.PawnContorl.enablePawnMove = true;
    }
}
