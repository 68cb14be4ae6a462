/// <summary>
/// One state of a state machine owned by T (GameFlow for game modes, UnitBehaviour for player
/// states). The owner calls Enter when it switches to the state, Run every frame, Exit when it leaves.
/// </summary>
public class FSMState<T>
{
    private long id;
    public long ID
    {
        get { return id; }
    }

    public FSMState(long id)
    {
        this.id = id;
    }

    public virtual void Enter(T owner)
    {
    }

    public virtual void Run(T owner)
    {
    }

    public virtual void Exit(T owner)
    {
    }
}
