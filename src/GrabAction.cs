/*
 * Plays one random grab clip while hiding the weapon and turning toward the target. The first Run
 * saves the weapon display state, sets it to NONE, blends a clip in fully and times its length.
 * Once the timer expires, IsComplete restores the weapon, blends the clip out and clears
 * currentClip. Clearing it lets the next Run start a new grab.
 */
using UnityEngine;

public class GrabAction : AnimatedScriptedAction 
{
    [SerializeField] 
    private Transform moveTransform;

    [SerializeField]
    private WeaponSwitcher weaponSwitcher;

    private string currentClip;
    private Timer timer;
    private WeaponSwitcher.DisplayState previousDisplayState;
	
    public override bool IsValid ()
    {
        return true;
    }

	public override void Run ()
	{
		base.Run ();
        if( string.IsNullOrEmpty(currentClip ) )
        {
            previousDisplayState = weaponSwitcher.State;
            weaponSwitcher.State = WeaponSwitcher.DisplayState.NONE;
            currentClip = GetRandomClipName ();
            animationPlayer.Blend (currentClip, 1.0f);
            timer = new Timer( animationPlayer[ currentClip ].length );
        }

        if( targetProvider != null )
        {
            LookAtTarget();
        }
    }
	
    private void LookAtTarget()
    {
        var target = targetProvider.GetTarget();
        if (target != null)
        {
            float angularSpeed = 45;
            var diff = target.position - moveTransform.position;
            var targetForward = diff.normalized;
            // At a deltaTime of 1/60 the blend factor is 0.75. Lerp clamps the factor to 1, so
            // below 45 frames per second the body snaps straight to face the target.
            var lerpTarget = Vector3.Lerp(moveTransform.forward, targetForward, angularSpeed * Time.deltaTime).FlattenY();
            moveTransform.rotation = Quaternion.LookRotation(lerpTarget);
        }
    }

    public override bool IsComplete ()
    {
        if( timer.expired && !string.IsNullOrEmpty(currentClip) )
        {
            weaponSwitcher.State = previousDisplayState;
            animationPlayer.Blend(currentClip, 0.0f);
            currentClip = string.Empty;
            return true;
        }
        
        return false;
    }
}
