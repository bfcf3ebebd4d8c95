using UnityEngine;
using System.Collections;

/**
 * State that can be used to run a jump animation
 */
public class TSMQteOrcJumpState : TSMQteJumpState
{
	[SerializeField]
	protected Transform rootTransform;

	[SerializeField]
	protected WeaponSwitcher weaponSwitcher;

	[SerializeField]
	protected JumpOnBarrel action;

	[SerializeField] 
	private AudioAsset jumpAudio;

	[SerializeField]
	protected float jumpSpeed = 8f;

	[SerializeField]
	protected float jumpHeight = 1f;


		
	private Timer activeTimer;
	
	private Transform target;
	private Vector3 startPosition;
	
	
	
	/** TSM Lifetime ******************************************************************************/
	
	protected override void OnActivate()
	{
		base.OnActivate();
		
		target = action.target;
		startPosition = rootTransform.position;
		
		// Find length of jump based on distance and speed
		Vector3 targetVector = target.position - startPosition;
		float distance = targetVector.magnitude;
		float jumpDuration = distance / jumpSpeed;
		activeTimer = new Timer(jumpDuration);

		weaponSwitcher.State = WeaponSwitcher.DisplayState.MELEE;

		// Trigger the event for the actual game to begin
		GameEvents.Invoke(new BarrelFightStartEvent(rootTransform.gameObject, target.gameObject, jumpDuration));
		
		StartCoroutine("DoScream");
	}

	IEnumerator DoScream()
	{
		yield return new WaitForSeconds(0.5f);
		var t = AudioPlayer.Blast(jumpAudio).transform;
		t.parent = this.transform;

		t.localPosition = Vector3.zero;
	}
	
	// Runs each frame that this state or any of it's children are active
	public override void Run()
	{
		base.Run();
		
		// Calculate position
		float progress = activeTimer.progress;
		Vector3 targetPos = target.position;
		rootTransform.position = Vector3.Lerp(startPosition, targetPos, progress) 
									+ Vector3.up * jumpHeight * Mathf.Sin(Mathf.PI * progress);
		
		// Calculate Rotation
		Vector3 lookTarget = (target.position - rootTransform.position).FlattenY();
		if (lookTarget.IsNormalizable())
		{
			rootTransform.rotation = Quaternion.LookRotation(lookTarget, target.up);
		}
		
		// Animate
		animator[animationClip.name].normalizedTime = progress;
	}
}
