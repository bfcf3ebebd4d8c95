/*
 * Plays the shot-off clip from its start with a cross-fade when activated, fading its weight to
 * zero over blendOutDuration when deactivated.
 */
using UnityEngine;

/**
 * State that can be used to run a shot-off animation
 */
public class TSMQteShotOffState : TSMState 
{
	[SerializeField]
	protected Animation animator;

	[SerializeField]
	protected AnimationClip animationClip;

	[SerializeField] 
	protected float blendInDuration = 0.3f;

	[SerializeField]
	protected float blendOutDuration = 0.3f;



	/** TSM Lifetime ******************************************************************************/

	protected override void OnActivate()
	{
		base.OnActivate();
		
		// Rewinding first means each activation replays the whole clip.
		animator.Rewind(animationClip.name);
		animator.CrossFade(animationClip.name, blendInDuration);
	}
	
	protected override void OnDeactivate()
	{
		base.OnDeactivate();
		
		animator.Blend(animationClip.name, 0f, blendOutDuration);
	}
}
