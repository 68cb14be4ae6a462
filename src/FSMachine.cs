using System.Collections.Generic;

/// <summary>
/// The states of one owner by id and the current one: GameFlow's game modes, UnitBehaviour's player states.
/// </summary>
public class FSMachine<T>
{
    private Dictionary<long, FSMState<T>> states = new Dictionary<long, FSMState<T>>();
    private FSMState<T> state = null;
    private long currentState;

    public FSMachine(long start)
    {
        currentState = start;
    }

    public long CurrentState
    {
        get { return currentState; }
    }

    public void Add(FSMState<T> s)
    {
        states[s.ID] = s;
    }

    public FSMState<T> Get(long id)
    {
        FSMState<T> s = null;
        states.TryGetValue(id, out s);
        return s;
    }

    /// <summary>
    /// Exit the current state, then Enter the new one (an Enter may switch again). False when no state has the id.
    /// </summary>
    public bool Set(T owner, long id)
    {
        FSMState<T> next = Get(id);
        if (next == null)
            return false;
        if (state != null)
            state.Exit(owner);
        state = next;
        currentState = id;
        state.Enter(owner);
        return true;
    }

    public void Run(T owner)
    {
        if (state != null)
            state.Run(owner);
    }
}
