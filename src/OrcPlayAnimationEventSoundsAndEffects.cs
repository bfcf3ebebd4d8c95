/*
 * Plays orc sounds and a sword impact effect from its public methods. It also keeps a killing
 * arrow stuck to the body: OrcKilledByArrow spawns the arrow on the chest and remembers it. When
 * DeathState reports the ragdoll, the arrow moves to the ragdoll node named like its old parent.
 */
using UnityEngine;

public class OrcPlayAnimationEventSoundsAndEffects : MonoBehaviour {
	
	[SerializeField] AudioAsset landSound;
	[SerializeField] AudioAsset swordSound;
	[SerializeField] GameObject swordImpactEffect;

	[SerializeField] GameObject arrowPrefab;
	[SerializeField] Transform swordImpactTransform;

	DeathState deathState;
	Transform arrow;

	void Awake() {
		deathState = GetComponentInChildren<DeathState>();
		deathState.onRagdollCreated += OnRagdollCreated;
	}

	public void PlayOrcSwordHitSound()
	{
		Play(swordSound);
		DoImpact();
	}

	public void PlayOrcLandSound() 
	{
		Play (landSound);
	}

	void DoImpact() 
	{
		GameObject blastEffect = Instantiate(swordImpactEffect, swordImpactTransform.position, swordImpactTransform.rotation) as GameObject;
		// The effect is parented to the impact point so it follows the sword afterwards.
		blastEffect.transform.parent = swordImpactTransform;
	}

	void OnRagdollCreated(GameObject ragdoll) {

		if (arrow) {
			//now reparent it to the corresponding node in the ragdoll
			Transform similarRagdollParent = ragdoll.FindInChildren<Transform>(arrow.parent.name);
			arrow.parent = similarRagdollParent;
		}
	}

	void OrcKilledByArrow() 
	{
		Transform chest = GetComponent<LimbLookup>().GetLimb("Chest");
		// The arrow is placed 0.1 units along the chest's up axis, pointing back down into the
		// chest.
		GameObject arwObj = (GameObject)Instantiate(arrowPrefab,chest.position+chest.up*0.1f, Quaternion.LookRotation(-chest.up));
		arwObj.transform.parent = chest;
		arrow = arwObj.transform;
	}
	
	void Play(AudioAsset sound) {
		Transform trans = AudioPlayer.Blast(sound).transform;
		// The sound is pinned to this object's origin so it travels with the orc.
		trans.parent = transform;
		trans.localPosition = Vector3.zero;
	}
	

}
