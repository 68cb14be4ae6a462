using System.Collections.Generic;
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

    private Dictionary<long, FSMState<UnitBehaviour>> states = new Dictionary<long, FSMState<UnitBehaviour>>();
    private FSMState<UnitBehaviour> state = null;
    // 开跑前站立, 还没有状态对象
    private long currentState = (long)PlayerState.eStand;
    private PawnControl pawn = null;
    private PlayerAnimationController anim = null;

    public long CurrentState
    {
        get { return currentState; }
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
        AddState(new P_RunState(RUN));
        AddState(new P_JumpState((long)PlayerState.eJump_1, 7f));
        AddState(new P_JumpState((long)PlayerState.eJump_2, 10f));
        AddState(new P_JumpFlyState((long)PlayerState.eJumpFly));
        AddState(new P_FallState(FALL));
        AddState(new P_FallForceState((long)PlayerState.eFallForce));
        AddState(new P_FlyState((long)PlayerState.eFly));
        AddState(new P_MoveToState((long)PlayerState.eMoveTo));
        AddState(new P_TravelTimeState((long)PlayerState.eTimetravel));
        AddState(new P_DeadState((long)PlayerState.eDead));
        AddState(new P_ChainingState((long)PlayerState.eChaining));
        AddState(new P_ClimbingWallState((long)PlayerState.eClimbingWall));
    }

    void Update()
    {
        if (state != null)
            state.Run(this);
    }

    void AddState(FSMState<UnitBehaviour> s)
    {
        states[s.ID] = s;
    }

    public FSMState<UnitBehaviour> GetState(long id)
    {
        FSMState<UnitBehaviour> s = null;
        states.TryGetValue(id, out s);
        return s;
    }

    /// <summary>
    /// Exit the current state, then Enter the new one (the same id enters again, e.g. a second bounce).
    /// </summary>
    public virtual void SetState(long id)
    {
        FSMState<UnitBehaviour> next = GetState(id);
        if (next == null)
        {
            Debuger.Log("UnitBehaviour: no state " + (PlayerState)id);
            return;
        }
        if (state != null)
            state.Exit(this);
        state = next;
        currentState = id;
        state.Enter(this);
    }
}
