using UnityEngine;
/// <summary>
/// Pulled along points (black hole); like flying, the pawn holds still and touches are ignored.
/// </summary>
public class P_MoveToState : P_FlyState
{
    public P_MoveToState(long id) :
        base(id)
    {
    }
}
