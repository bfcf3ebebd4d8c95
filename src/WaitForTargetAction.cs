/*
 * Completes once the target provider returns a target, and is always valid to start.
 */
using UnityEngine;

public class WaitForTargetAction : ScriptedAction
{
    private bool hasValidTarget => targetProvider != null && targetProvider.GetTarget() != null;

    public override bool IsValid()
    {
        return true;
    }

    public override bool IsComplete()
    {
        return hasValidTarget;
    }
}
