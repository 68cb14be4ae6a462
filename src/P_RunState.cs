/*
 * The ground state that the fall and jump states return to; entering it resets JumpingFlag to
 * zero.
 */
using UnityEngine;
public class P_RunState : P_BaseState
{
    public P_RunState(long id) :
        base(id)
    {
    }
    public override void Enter(UnitBehaviour owner)
    {
        base.Enter(owner);
        owner.JumpingFlag = 0;
        owner.AnimStats.RunAnimation();
    }
}
