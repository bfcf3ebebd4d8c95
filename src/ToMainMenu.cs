/*
 * On activation, resets either all goals or, by default, only the unachieved ones so met goals
 * stay achieved, then loads InitScene.
 */
using UnityEngine;

public class ToMainMenu : InterfaceScreen
{
    [SerializeField]
    private bool resetAllGoals = false;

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

        Application.LoadLevel("InitScene");
    }
}
