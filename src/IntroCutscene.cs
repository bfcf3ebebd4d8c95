/*
 * Cutscene that, on activation, plays the pan clip from its start and sends Next once it reaches
 * its end; deactivation stops the wait.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/**
 * Class for playing Interface intro cutscene
 */
public class IntroCutscene : Cutscene
{
	[SerializeField]
	private Animation introAnimationComponent;

	[SerializeField]
	private string panName;

	protected override void Activate()
	{
		base.Activate();
		StartCoroutine("Run");
	}
	
	private IEnumerator Run()
	{
		// Play the animation
		introAnimationComponent.Rewind(panName);
		introAnimationComponent.Play(panName);
		
		AnimationState panState = introAnimationComponent[panName];
		// Polls each frame; normalizedTime reaching 1 means one full play of the clip.
		while(panState.normalizedTime < 1f)
		{
			yield return null;
		}
		
		// move to next phase
		SendEvent("Next");
	}

	protected override void Deactivate()
	{
		base.Deactivate();
		StopCoroutine("Run");
	}
}
