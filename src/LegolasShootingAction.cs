/*
 * Fires arrows from a placeholder transform at a serialized queue of targets, one per Shoot call
 * in list order. Each arrow spawns facing its target, with elf ownership and 200 damage. Shoot
 * does nothing once the queue is empty, and the placeholder is hidden on wake.
 */
using System.Collections.Generic;
using UnityEngine;

public class LegolasShootingAction : MonoBehaviour
{
    [SerializeField]
    private Transform arrowPlaceholder;
    [SerializeField]
    private Arrow arrowPrefab;
    [SerializeField]
    private List<Transform> targets = new List<Transform>();
    [SerializeField]
    private AudioAsset[] shootSounds = new AudioAsset[0];

    protected void Awake()
    {
        SetArrow(false);
    }
    
    public void Shoot()
    {
        if(targets.Count > 0)
        {
            var tgt = targets[0];
            targets.RemoveAt(0);
            ShootAt(tgt);
        }
    }

    private void ShootAt(Transform t)
    {
        var arrowObject = Instantiate(arrowPrefab.gameObject, arrowPlaceholder.position, Quaternion.LookRotation(t.position - arrowPlaceholder.position)) as GameObject;
        var arrow = arrowObject.GetComponent<Arrow>();
        arrow.ownerType = Entity.Type.ELF;
        arrow.damage = 200;
        if(shootSounds.Length > 0)
        {
            // A random shoot sound plays at the arrow's position only when at least one sound is
            // set.
            AudioPlayer.Blast(shootSounds.Random(), arrow.trans.position);
        }
    }
    
    private void SetArrow(string desc)
    {
        // The match ignores case, so "Enable" or "ENABLE" shows the arrow and any other text hides
        // it.
        SetArrow(string.Compare(desc, "enable", true)==0);
    }

    public void SetArrow(bool enabled)
    {
        arrowPlaceholder.gameObject.SetActive(enabled);
    }
}
