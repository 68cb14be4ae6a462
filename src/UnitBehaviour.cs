using UnityEngine;

/// <summary>
/// A unit driven by player states (PlayerState ids). The current state's Run ticks every frame;
/// PawnContorl moves the unit, AnimStats plays its clips.
/// </summary>
public class UnitBehaviour : MonoBehaviour
{
    public const long RUN = (long)PlayerState.eRun;
    public const long FALL = (long)PlayerState.eFall;

    public int JumpingFlag = 0;

    // 开跑前站立, 还没有状态对象
    private FSMachine<UnitBehaviour> fsm = new FSMachine<UnitBehaviour>((long)PlayerState.eStand);
    private PawnControl pawn = null;
    private PlayerAnimationController anim = null;

    public long CurrentState
    {
        get { return fsm.CurrentState; }
    }

    public PawnControl PawnContorl
    {
        get
        {
            if (pawn == null) pawn = GetComponent<PawnControl>();
            return pawn;
        }
    }

    public PlayerAnimationController AnimStats
    {
        get
        {
            if (anim == null) anim = GetComponent<PlayerAnimationController>();
            return anim;
        }
    }

    void Awake()
    {
        fsm.Add(new P_RunState(RUN));
        fsm.Add(new P_JumpState((long)PlayerState.eJump_1, 7f));
        fsm.Add(new P_JumpState((long)PlayerState.eJump_2, 10f));
        fsm.Add(new P_JumpFlyState((long)PlayerState.eJumpFly));
        fsm.Add(new P_FallState(FALL));
        fsm.Add(new P_FallForceState((long)PlayerState.eFallForce));
        fsm.Add(new P_FlyState((long)PlayerState.eFly));
        fsm.Add(new P_MoveToState((long)PlayerState.eMoveTo));
        fsm.Add(new P_TravelTimeState((long)PlayerState.eTimetravel));
        fsm.Add(new P_DeadState((long)PlayerState.eDead));
        fsm.Add(new P_ChainingState((long)PlayerState.eChaining));
        fsm.Add(new P_ClimbingWallState((long)PlayerState.eClimbingWall));
    }

    void Update()
    {
        fsm.Run(this);
    }

    public FSMState<UnitBehaviour> GetState(long id)
    {
        return fsm.Get(id);
    }

    /// <summary>
    /// Exit the current state, then Enter the new one (the same id enters again, e.g. a second bounce).
    /// </summary>
    public virtual void SetState(long id)
    {
        if (!fsm.Set(this, id))
            Debuger.Log("UnitBehaviour: no state " + (PlayerState)id);
    }
}
