/*
 * Cycles random idle clips without gaps. Each Run checks whether the current clip's time has
 * passed its length, then crossfades to a new random clip started at that overshoot. IsValid
 * always returns true.
 */
using System;
using UnityEngine;

public class IdleState : State
{
    [SerializeField]
    protected Animation animator;

    [SerializeField]
    AnimationClip[] animations;

    AnimationClip currentAnimation;

    public override bool IsValid()
    {
        return true;
    }

    public override void Run()
    {
        base.Run();

        float overshoot = 0f;
        if (currentAnimation == null || HasLooped(ref overshoot))
        {
            var randomClip = animations.Random();
            PlayAnimation(randomClip, overshoot);
        }
    }

    private bool HasLooped(ref float overshoot)
    {
        var animationState = animator[currentAnimation.name];
        // For example, time 2.1 on a 2.0 second clip gives overshoot 0.1, so the next clip starts
        // 0.1 seconds in.
        overshoot = animationState.time - animationState.length;
        return overshoot > 0f;
    }

    private void PlayAnimation(AnimationClip clip, float offset)
    {
        currentAnimation = clip;
        animator[currentAnimation.name].time = offset;
        animator.CrossFade(currentAnimation.name);
    }
}
