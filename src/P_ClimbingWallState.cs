/*
 * Player state for clinging to a wall. Enter stops horizontal movement, turns off gravity, sets a
 * fixed fall speed of -2, and picks a climbing animation from the yaw passed to SetParam. Exit
 * turns gravity back on, restores forward movement, turns the pawn to that yaw, moves the normal
 * follow camera to that side and removes any ClimbingWallControl from the unit. Forced smooth Y on
 * the camera is on for the whole climb.
 */
using UnityEngine;
public class P_ClimbingWallState : P_BaseState
{
    private float yaw;
    public P_ClimbingWallState(long id) :
        base(id)
    {
    }
    public void SetParam(float yaw)
    {
        this.yaw = yaw;
    }
    public override void Enter(UnitBehaviour owner)
    {
        base.Enter(owner);
        owner.PawnContorl.movingDir = Vector3.zero;
        owner.PawnContorl.useGravity = false;
        owner.PawnContorl.fallSpeed = -2f;
        owner.JumpingFlag = 0;
        // Only a yaw of exactly 180 picks the first animation. Any other value, including the
        // default 0 when SetParam was not called, picks the second.
        if (yaw == 180)
        {
            owner.AnimStats.ClimbingAnimation01();
        }
        else
        {
            owner.AnimStats.ClimbingAnimation02();
        }
        // The camera is changed only when it is a FollowCamera_Normal. Exit undoes this under the
        // same check.
        if (RuntimeGlobalValue.FollowCamera is FollowCamera_Normal)
        {
            (RuntimeGlobalValue.FollowCamera as FollowCamera_Normal).ForceSmoothY = true;
        }
    }
    public override void Run(UnitBehaviour owner)
    {
        base.Run(owner);
        // Landing while still in this state only switches to the static animation. The state stays
        // active until something else changes it.
        if (owner.PawnContorl.isGrounded)
        {
            owner.AnimStats.StaticAnimation();
        }
    }
    public override void Exit(UnitBehaviour owner)
    {
        base.Exit(owner);
        owner.PawnContorl.useGravity = true;
        owner.PawnContorl.movingDir = Vector3.forward;
        // The yaw from SetParam is used again here, so the pawn leaves the wall facing the side
        // chosen on entry.
        owner.PawnContorl.SetRotation(this.yaw, false);
        if (RuntimeGlobalValue.FollowCamera is FollowCamera_Normal)
        {
            (RuntimeGlobalValue.FollowCamera as FollowCamera_Normal).SwicthToOtherSide(this.yaw);
        }
        ClimbingWallControl cwc = owner.GetComponent<ClimbingWallControl>();
        if (cwc)
            Object.Destroy(cwc);
        if (RuntimeGlobalValue.FollowCamera is FollowCamera_Normal)
        {
            (RuntimeGlobalValue.FollowCamera as FollowCamera_Normal).ForceSmoothY = false;
        }
    }
}
