using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TSMQteFightState : TSMState 
{
	[SerializeField]
    protected Animation animator; // An animation animator component for all animations.

    [SerializeField]
    protected AnimationClip winAnimationClip; // Animation to play when we've won the battle
    
    [SerializeField]
    protected AnimationClip loseAnimationClip; // Animation to play when we've lost the battle

	[SerializeField]
	private AudioAsset[] audioLoop;
    
    [SerializeField]
    protected float blendInDuration = 0.3f; // How long it takes to blend between the animations
    
    [SerializeField]
    protected float blendOutDuration = 0.3f; // How long it takes to blend between the animations

    /// <summary>
    /// Determines if the fight is complete or not.
    /// </summary>
    protected bool complete
    {
        get
        {
            return winRatio >= 1;
        }
    }

    private float _winRatio = 0.5f;
    /// <summary>
    /// The ratio to the win animation is blended with the lose animation
    /// </summary>
    public virtual float winRatio
    {
        get
        {
            return _winRatio;
        }
        set
        {
            _winRatio = Mathf.Clamp01(value);
        }
    }

    /// <summary>
	/// Runs when the state is activated.
	/// </summary>
	protected override void OnActivate() 
	{
		base.OnActivate();

        winRatio = 0.5f;

		// Rewind the animations
		animator.Rewind(winAnimationClip.name);
        animator.Rewind(loseAnimationClip.name);

		StartCoroutine("AudioLoop");
	}

	protected override void OnDeactivate() 
	{
		base.OnDeactivate();

		StopCoroutine("AudioLoop");

        // Stop the animations when leaving the state
        animator.Blend(winAnimationClip.name, 0, blendOutDuration);
        animator.Blend(loseAnimationClip.name, 0, blendOutDuration);
	}

	private IEnumerator AudioLoop() {
		while(true)
		{
			var loop =  new List<AudioAsset>(audioLoop);
			while(loop.Count > 0)
			{
				var audio = loop.PickRandomAndRemove();
				var audioTrans = AudioPlayer.Blast(audio).transform;
				audioTrans.parent = transform;
				audioTrans.localPosition = Vector3.zero;
				yield return new WaitForSeconds(audio.clip.length);
			}

			yield return null;
		}
	}

	public override void Run() 
	{
		base.Run();

		animator.Blend(winAnimationClip.name, winRatio, blendInDuration);
		animator.Blend(loseAnimationClip.name, 1 - winRatio, blendInDuration);
	}
};
