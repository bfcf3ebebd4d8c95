/*
 * Drives the camera and time scale for a barrel fight involving the player. A start event whose
 * victim is on the Player layer hands the attacker to the behaviour, cross-fades to it, and ramps
 * the time modifier from 1 down to 0.3 over the blend-in. It then ramps back to 1 over two
 * seconds. A complete event blends the behaviour out one second later and stops its shake.
 */
using UnityEngine;

public class BarrelFightDirector : MonoBehaviour {
	[SerializeField] protected CameraLayer cameraLayer;
	[SerializeField] protected BarrelFightBehaviour behaviour;
	
	[SerializeField] protected float blendInDuration = 0.4f;
	[SerializeField] protected float blendOutDuration = 1.0f;
	
	// Binding to events

	protected void OnEnable() {
		GameEvents.Subscribe<BarrelFightStartEvent>(OnBarrelJumpStart);
		GameEvents.Subscribe<BarrelFightCompleteEvent>(OnBarrelJumpComplete);
	}

	protected void OnDisable() {
		GameEvents.Unsubscribe<BarrelFightStartEvent>(OnBarrelJumpStart);
		GameEvents.Unsubscribe<BarrelFightCompleteEvent>(OnBarrelJumpComplete);
	}

	protected void OnBarrelJumpStart(BarrelFightStartEvent evt) {
		if(IsPlayer(evt.victim)) {
			StartCoroutine(DirectBarrelJump(evt));
		}
	}
	
	private void OnBarrelJumpComplete(BarrelFightCompleteEvent evt) {
		if(IsPlayer(evt.victim)) {
			// Started by name so it runs as a separate coroutine from the jump sequence.
			StartCoroutine("StopBehaviourWithDelay");
		}
	}
	
	private System.Collections.IEnumerator StopBehaviourWithDelay() {
		yield return new WaitForSeconds(1.0f);
		// Blends the behaviour's weight to 0 over blendOutDuration, then disables its shake timer.
		cameraLayer.Blend(behaviour, 0, blendOutDuration);
		behaviour.OnStop();
	}

	private System.Collections.IEnumerator DirectBarrelJump(BarrelFightStartEvent evt) {
		behaviour.target = evt.attacker.transform;
		behaviour.OnStart(evt.jumpDuration);
		cameraLayer.CrossFade(behaviour, blendInDuration);
		
		// The time modifier is 1 at the start of the blend-in and falls toward 0.3 as progress
		// rises. Halfway through it is Lerp(1, 0.3, 0.5) = 0.65.
		var t = new Timer(blendInDuration);
		while(t) {
			TimeManager.AddTimeModifier(this, Mathf.Lerp(1, 0.3f, t.progress));
			yield return null;
		}
		
		// Sets the modifier exactly to the low end, since the loop may exit before progress
		// reaches 1.
		TimeManager.AddTimeModifier(this, 0.3f);
		
		t = new Timer(2.0f);
		while(t) {
			TimeManager.AddTimeModifier(this, Mathf.Lerp(0.3f, 1, t.progress));
			yield return null;
		}
		
		// Ends the slow-motion effect owned by this component once the ramp back up finishes.
		TimeManager.RemoveTimeModifier(this);
	}
	
	/// <summary>
	/// Returns false for null. Otherwise it checks whether the object's layer is in a mask built
	/// from the "Player" layer name.
	/// </summary>
	private static bool IsPlayer(GameObject go) {
		if(go == null) return false;
		LayerMask mask = default(LayerMask).Add(new string[] { "Player" } );
		
		return mask.Contains(go.layer);
	}
}
