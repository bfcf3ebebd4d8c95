using UnityEngine;

/**
 * GameEvent that is broadcast when a goal has been achieved
 */
public struct GoalAchievedEvent<T>
{
	public readonly MissionGoal<T> goal;

	public GoalAchievedEvent(MissionGoal<T> goal)
	{
		this.goal = goal;
	}
}
