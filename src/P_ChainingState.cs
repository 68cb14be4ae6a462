/*
 * Player state that moves the unit in a fixed direction in place of normal pawn movement. Enter
 * turns pawn movement off, clears the fall speed and jump flag, and starts a coroutine that plays
 * one animation, waits, then switches to a second. Run moves the unit each frame along the
 * direction set by SetParam. Exit turns movement back on.
 */
using System.Collections;
using UnityEngine;
public class P_ChainingState : P_BaseState
{
    private float moveSpeed = 4f;
    private Vector3 moveDir = Vector3.zero;
    public P_ChainingState(long id) :
        base(id)
    {
    }
    public void SetParam(Vector3 dir)
    {
        this.moveDir = dir;
    }
    public override void Enter(UnitBehaviour owner)
    {
        base.Enter(owner);
        owner.PawnContorl.enablePawnMove = false;//不允许移动
        owner.PawnContorl.fallSpeed = 0;
        owner.JumpingFlag = 0;
        owner.StartCoroutine(this.OnEnter(owner));
    }
    /// <summary>
    /// The second animation plays only if the unit is still chaining after the 1.067 s wait, so a
    /// late switch never overrides a state entered meanwhile.
    /// </summary>
    private IEnumerator OnEnter(UnitBehaviour owner)
    {
        owner.AnimStats.ChainingAnimation02();
        yield return new WaitForSeconds(1.067f);
        if (owner.CurrentState == (long)PlayerState.eChaining)
            owner.AnimStats.ChainingAnimation();
    }
    public override void Run(UnitBehaviour owner)
    {
        base.Run(owner);
        // Translate without a Space argument works in local space, so moveDir is relative to the
        // unit's facing. If SetParam was never called, moveDir stays zero and the unit stays put.
        owner.transform.Translate(moveDir * moveSpeed * Time.deltaTime);
    }
    public override void Exit(UnitBehaviour owner)
    {
        base.Exit(owner);
        // The pawn controller's moveSpeed is set to this state's 4, so normal movement after
        // chaining uses that speed.
        owner.PawnContorl.moveSpeed = this.moveSpeed;
        owner.PawnContorl.enablePawnMove = true;
    }
}
