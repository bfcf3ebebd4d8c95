using UnityEngine;

/**
 * Transition to listen to/wait for an animation to be played
 */
public class TSMWaitForAnimationTransition : TSMTransition 
{
	[SerializeField]
	private Animation animator;
	
	[SerializeField]
	private AnimationClip animationClip;
	
	[SerializeField]
	private float normalizedTime = 1f;
	
	
	
	public override bool IsValid
	{
		get
		{
			var invalid = animator.IsPlaying(animationClip.name) && animator[animationClip.name].normalizedTime < normalizedTime;
			return !invalid;
		}
	}
}
