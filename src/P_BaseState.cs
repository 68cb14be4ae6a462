/*
 * Base class for the player states: on Enter it keeps the owning unit in _pb for its subclasses.
 */
using UnityEngine;
public class P_BaseState : FSMState<UnitBehaviour>
{
    protected UnitBehaviour _pb;
    public P_BaseState(long id) :
        base(id)
    {
    }
    public override void Enter(UnitBehaviour owner)
    {
        base.Enter(owner);
        this._pb = owner;
    }
}
