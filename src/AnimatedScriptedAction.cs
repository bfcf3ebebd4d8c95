/*
 * Base for scripted actions that drive a legacy Animation component. Run stamps the current frame,
 * and LateUpdate records that frame as the last active one. A subclass can then tell whether it
 * was also run in the previous frame. Helper methods cross-fade to a random clip, seek it to a
 * random normalized time, or blend it out.
 */
using UnityEngine;

public abstract class AnimatedScriptedAction : ScriptedAction {

    [SerializeField]
    protected Animation animationPlayer;
    [SerializeField]
    protected AnimationClip[] animationClips;
    
    private int currentFrame;
    // assumes order of execution is in G.O. heirachy order
    private int lastFrameActive = -1;
    private string currentAnimationClip;

    protected bool runLastFrame {
	get {
	    // Run in frames 10 and 11 gives true during frame 11, because the LateUpdate of frame 10
	    // stored 10.
	    return Time.frameCount-lastFrameActive == 1;
	}
    }

    public override void Run() {
	currentFrame = Time.frameCount;
    }

    void LateUpdate() {
	if( currentFrame == Time.frameCount ) {
	    lastFrameActive = Time.frameCount;
	}
    }

    // Convenience method to be called when you want to blend to a random clip.
    protected void PlayAnimation() {
        currentAnimationClip = GetRandomClipName();
        animationPlayer.CrossFade(currentAnimationClip);
    }

    // Convenience method jumps the current running animation to a random point in time
    protected void SetAnimationToRandomTime() {
        animationPlayer[currentAnimationClip].normalizedTime = Random.value;
    }

    // Convenience method to stop the current running animation.
    protected void StopAnimation() {
        animationPlayer.Blend(currentAnimationClip, 0);
    }

    // Convenience method to select a random clip name from the current list of available clips.
    protected string GetRandomClipName() {
        return animationClips[Random.Range(0, animationClips.Length)].name;
    }
}
