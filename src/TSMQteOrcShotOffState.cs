using UnityEngine;

/**
 * State that damages the Orc once its shot-off animation has finished
 */
public class TSMQteOrcShotOffState : TSMQteShotOffState
{
	[SerializeField]
	private Health health;

	[SerializeField] 
	private float normalizedTimeThreshold = 1f;
	
	
	
	/** TSM Lifetime ******************************************************************************/
	
	public override void Run()
	{
		base.Run();
		
		// Check if the animation is finished
		if (!IsPlaying())
		{
			health.Damage(DamageType.PROJECTILE, Entity.Type.COMPANION, 200);
		}
	}

	private bool IsPlaying()
	{
		AnimationState animationState = animator[animationClip.name];
		return animationState.enabled && animationState.normalizedTime < normalizedTimeThreshold;
	}
}
