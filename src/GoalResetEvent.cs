using UnityEngine;

/**
 * GameEvent that is broadcast when a goal has reset
 */
public struct GoalResetEvent<T>
{
	public readonly MissionGoal<T> goal;

	public GoalResetEvent(MissionGoal<T> goal)
	{
		this.goal = goal;
	}
}
