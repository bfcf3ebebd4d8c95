/*
 * A state that becomes valid once the health component reports the character is not alive. On
 * activation it plays a random sound if any are set and cross-fades a random death clip. If a
 * ragdoll prefab is set, it destroys the Entity component, waits ragdollDelay seconds and builds a
 * ragdoll aligned to ragdollRoot. It then reports the ragdoll through onRagdollCreated and
 * destroys ownRoot. A heal that respawns stops every death clip.
 */
using UnityEngine;
using System.Collections;

public class DeathState : State {
    private const float ragdollDelay = 0.15f;
    [SerializeField]
    protected Animation animationPlayer;
    [SerializeField]
    protected AnimationClip[] animationClips;
    [SerializeField]
    private Health health;
    [SerializeField]
    private Entity entity;
    
    [SerializeField]
    private GameObject ragdollRoot;
    
    [SerializeField]
    private GameObject ragdollPrefab;
    
    [SerializeField]
    private GameObject ownRoot;
    
    [SerializeField]
    private AudioAsset[] sounds;
    
    /// <summary>
    /// Starts as an empty delegate so it can be invoked without a null check.
    /// </summary>
    public System.Action<GameObject> onRagdollCreated = _ => { };

    protected void OnEnable() {
        health.onHeal += OnHeal;
    }

    protected void OnDisable() {
        health.onHeal -= OnHeal;
    }

    void OnHeal(float amount, bool respawn) {
        if( respawn ) {
            foreach( var clip in animationClips ) {
                animationPlayer.Stop( clip.name );
            }
        }
    }

    public override bool IsValid() {
        return !health.alive;
    }
	
    protected override void OnActivate() {
        base.OnActivate();
		
        if(sounds.Length > 0) {
            AudioPlayer.Blast(sounds.Random(), transform.position);
        }

        // Picks an index from 0 up to Length - 1, so an empty clip array throws.
        int index = Random.Range(0, animationClips.Length);
        AnimationClip clip = animationClips[index];

        animationPlayer.CrossFade(clip.name);

        if(ragdollPrefab != null) {
            StartCoroutine(Ragdollify());
        }
    }
    
    IEnumerator Ragdollify() {
        //! This will cause stray references
        Destroy(entity);
        entity = null;

        yield return new WaitForSeconds(ragdollDelay);

        var ragdollRef = new RagdollReturner();
        //! This will asynchronously destroy the detached model over time
        yield return Ragdoll.CreateAlignedRagdoll(this.ragdollRoot, ragdollPrefab, ragdollRef); 
        
        onRagdollCreated(ragdollRef.ragdoll);
        
        Destroy(ownRoot);
    }
    
}
