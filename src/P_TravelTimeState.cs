using UnityEngine;
/// <summary>
/// Fast travel: speed pickups taken in it add to its speed (G_BaseMode).
/// </summary>
public class P_TravelTimeState : P_BaseState
{
    public float speed = 9f;
    public P_TravelTimeState(long id) :
        base(id)
    {
    }
}
