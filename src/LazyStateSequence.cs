/*
 * Sequence that keeps its current substate while it can run and moves to the next one only after
 * that.
 */
using UnityEngine;

public class LazyStateSequence : StateSequence 
{
    protected override State GetState()
    {
        if (CanExecute(currentState))
            return currentState;

        var next = GetNextEnabledState();
        return CanExecute(next) ? next : null;
    }
}
