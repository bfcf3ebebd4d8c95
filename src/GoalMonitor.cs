/*
 * Base for per-goal monitors. Its constructor subscribes to goal-reset events, and only resets
 * aimed at this monitor's own goal reach OnGoalReset. Subclasses set goal and implement Evaluate.
 */
using System;
using UnityEngine;

public abstract class GoalMonitor
{
    public MissionGoal<MissionType> goal
    {
        get;
        protected set;
    }

    private void Reset(GoalResetEvent<MissionType> evt)
    {
        // Ensure this is the right monitor.
        if(evt.goal == goal)
        {
            OnGoalReset();
        }
    }

    protected GoalMonitor()
    {
        GameEvents.Subscribe<GoalResetEvent<MissionType>>(Reset);
    }

    protected abstract void OnGoalReset();

    public abstract void Evaluate();
}
