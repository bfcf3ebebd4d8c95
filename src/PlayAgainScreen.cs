/*
 * On activation, resets either all goals or only the unachieved ones, as the serialized flag
 * chooses, then reloads the current level.
 */
using UnityEngine;

public class PlayAgainScreen : InterfaceScreen
{
	[SerializeField]
	private bool resetAllGoals;

	protected override void Activate()
	{
		base.Activate();

		if (resetAllGoals)
		{
			GoalManager.ResetAll();
		}
		else
		{
			GoalManager.ResetUnachieved();
		}

		Application.LoadLevel(Application.loadedLevel);
	}
}
