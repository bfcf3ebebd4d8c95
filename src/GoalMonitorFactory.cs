/*
 * Maps a goal's mission type to its monitor class, with one case per supported type. Any other
 * type throws, so every type that can arrive in a goal set needs a case here.
 */
using System;
using UnityEngine;

public class GoalMonitorFactory : MonoBehaviour
{
    public static GoalMonitor Create(MissionGoal<MissionType> g)
    {
        // Instantiate a monitor for the given goal.
        switch (g.type)
        {
            case MissionType.agility: return new AgilityMonitor(g);
            case MissionType.assist: return new AssistMonitor(g);
            case MissionType.marksman: return new MarksmanMonitor(g);
            case MissionType.combat: return new CombatMonitor(g);
            case MissionType.dodger: return new DodgerMonitor(g);
            case MissionType.undying: return new UndyingMonitor(g);
            default: throw new Exception("Unsupported mission type!");
        }
    }
}
