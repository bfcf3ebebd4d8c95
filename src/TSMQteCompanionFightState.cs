using UnityEngine;

/// <summary>
/// State for friendly companion winning barrel battle against attacker
/// </summary>
public class TSMQteCompanionFightState : TSMQteDwarfFightState 
{
    private Timer fightTimer; // To time the battle

    [SerializeField]
    private AnimationCurve fightCurve =  // Determines the win ratio over the course of the fight
		new AnimationCurve(
			new Keyframe(0, 0.5f), new Keyframe(1, 0.5f)
		);

    /// <summary>
    /// Runs when the state is activated.
    /// </summary>
    protected override void OnActivate()
    {
        base.OnActivate();
        fightTimer = new Timer(0);
    }

    /// <summary>
    /// Processes the fight.
    /// </summary>
    protected override void Fight()
    {
		winRatio = fightCurve.Evaluate(fightTimer.time);
    }
};
