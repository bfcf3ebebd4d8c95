/*
 * Advances through the substates in list order, preferring the next enabled one after the current
 * index and falling back to the current one when the next cannot execute.
 */
using UnityEngine;

public class StateSequence : StateCollection
{
    [SerializeField] protected bool loop;

    public StateSequence() { }

    protected override State GetState()
    {
        State nextState = GetNextEnabledState();
        if (nextState != null && CanExecute(nextState))
            return nextState;

        return CanExecute(currentState) ? currentState : null;
    }

    protected State GetNextEnabledState()
    {
        // Searches from the slot after the current one, e.g. current 0 in [A,B,C] checks B and
        // then C.
        for (int i = currentStateIndex + 1; i < substates.Count; i++)
        {
            var s = substates[i];
            if (s.enabled)
                return s;
        }

        if (loop)
        {
            // With loop set, the search wraps to slots before the current index; the current state
            // itself is never returned here.
            for (int i = 0; i < currentStateIndex; i++)
            {
                var s = substates[i];
                if (s.enabled)
                    return s;
            }
        }

        return null;
    }
}
