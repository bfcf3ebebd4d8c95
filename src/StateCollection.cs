/*
 * Composite state that chooses among its substates. IsValid picks a candidate through GetState and
 * caches it, and Run then makes that candidate current and runs it, so IsValid must come before
 * Run in each cycle. Setting currentState deactivates the old substate, activates the new one and
 * records its list index.
 */
using UnityEngine;
using System.Collections.Generic;

public class StateCollection : State
{

    public List<State> substates = new List<State>();
    private State validState;
    /// <summary>
    /// -1 means no current substate, so a sequence searching from index + 1 starts at the first
    /// entry.
    /// </summary>
    private int _currentStateIndex = -1;
    private State _currentState;

    public StateCollection() {}

    public int currentStateIndex 
    {
        get { return _currentStateIndex; }
    }

    public State currentState
    {
        get	{ return _currentState; }

        private set
        {
            // Assigning the same state returns early, so the running substate is not reactivated
            // every frame.
            if (value == _currentState)
                return;

            if (_currentState != null)
                _currentState.Deactivate();

            if (value != null)
                value.Activate();

            _currentState = value;

            _currentStateIndex = (value == null) ? -1 : substates.IndexOf(value);
        }
    }

    public override bool IsValid()
    {
        validState = GetState();
        return validState != null;
    }

    public override void Run()
    {
        currentState = validState;
        if (currentState != null)
            currentState.Run();
    }

    protected override void OnDeactivate()
    {
        // Clearing the current state deactivates the active child along with this collection.
        currentState = null;
        base.OnDeactivate();
    }

    protected virtual State GetState()
    {
        // The first runnable substate in list order wins, so list order sets priority.
        foreach (var state in substates)
        {
            if (CanExecute(state))
                return state;
        }

        return null;
    }

    protected bool CanExecute(State s)
    {
        return (s != null && s.enabled && s.IsValid());
    }
}
