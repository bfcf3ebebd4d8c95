/*
 * Cutscene that starts the pan, the legolasAnim clip and a frozen taurielAnim clip together,
 * releases taurielAnim after taurielDelay seconds, then sends Next when the pan finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/**
 * Class for playing Interface outro cutscene
 */
public class OutroCutscene : Cutscene
{
	[SerializeField]
	private Animation introAnimationComponent;

	[SerializeField]
	private string panName;

	[SerializeField]
	private Animation legolasAnimationComponent;

	[SerializeField]
	private string legolasAnim;

	[SerializeField]
	private Animation taurielAnimationComponent;

	[SerializeField]
	private string taurielAnim;

	[SerializeField]
	private float taurielDelay;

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

		taurielAnimationComponent.Rewind(taurielAnim);
		taurielAnimationComponent.Play(taurielAnim);
		// Speed 0 holds the clip on its first frame, so the character stays posed but still until
		// the delay ends.
		taurielAnimationComponent[taurielAnim].speed = 0;

		legolasAnimationComponent.Play(legolasAnim);

		yield return new WaitForSeconds(taurielDelay);

		// Rewinds again so playback starts from the beginning once speed is restored.
		taurielAnimationComponent.Rewind(taurielAnim);
		taurielAnimationComponent[taurielAnim].speed = 1;
		taurielAnimationComponent.Play(taurielAnim);

		AnimationState panState = introAnimationComponent[panName];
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
