/*
 * When the scene wakes, builds one monitor per current goal, and each frame asks the monitors
 * whose goals are not yet achieved to evaluate. If no goals were assigned, as when this scene is
 * played on its own, it first installs three built-in goals as the current set.
 */
using System.Collections.Generic;
using UnityEngine;

public class GoalMonitorManager : MonoBehaviour
{
    // Managed goal monitors.
    private List<GoalMonitor> monitors = new List<GoalMonitor>();

    // Fall back goals for debugging.
    private List<MissionGoal<MissionType>> defaultGoals = new List<MissionGoal<MissionType>>()
    {
        new MissionGoal<MissionType>(MissionType.undying, "undying_default_goal (localization only works when running full game)", "undying_default_description", 900, 1),
        new MissionGoal<MissionType>(MissionType.agility, "agility_default_goal (localization only works when running full game)", "agility_default_description", 800, 200),
        new MissionGoal<MissionType>(MissionType.marksman, "marksman_default_goal (localization only works when running full game)", "marksman_default_description", 700, 0)
    };

    private void Awake()
    {
        // Fallback to default goals.
        if(GoalManager.currentGoals == null)
        {
            Debug.LogWarning("Playing scene directly. Using fake Missions!");
            GoalManager.currentGoals = defaultGoals;
        }

        // Instantiate monitors for the assigned goals.
        foreach (var g in GoalManager.currentGoals)
        {
            monitors.Add(GoalMonitorFactory.Create(g));
        }
    }

    private void Update()
    {
        foreach (var m in monitors)
        {
            // Skipping achieved goals stops Evaluate once a goal is met. Monitors with an empty
            // Evaluate judge only in their GameFinishedEvent handlers.
            if(!m.goal.achieved)
            {
                m.Evaluate();
            }
        }
    }
}
