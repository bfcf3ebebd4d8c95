/*
 * Plays a random impact sound at the arrow's position for each ArrowImpactEvent received while
 * enabled. The sound set is chosen by what the arrow hit. The layer masks are rebuilt in OnEnable
 * before subscribing.
 */
using UnityEngine;

public class EventSounds : MonoBehaviour
{
    [SerializeField]
    private AudioAsset[] arrowBarrelImpactSounds;

    [SerializeField]
    private AudioAsset[] arrowEnvironmentImpactSounds;

    [SerializeField]
    private AudioAsset[] arrowCharacterImpactSounds;

    LayerMask characterLayers;

    LayerMask environmentLayers;
    
    protected void OnEnable()
    {
        characterLayers = new LayerMask().Add("Player", "Orcs", "Elves");

        environmentLayers = new LayerMask().Add("Surface", "Default");

        GameEvents.Subscribe<ArrowImpactEvent>(OnArrowImpact);
    }

    protected void OnDisable()
    {
        GameEvents.Unsubscribe<ArrowImpactEvent>(OnArrowImpact);
    }

    private void OnArrowImpact(ArrowImpactEvent evt)
    {
        AudioAsset[] assets = null;

        // The player-barrel check comes first, so the barrel set wins even if the collider's layer
        // is also a character or environment layer.
        if(PlayerBarrel.IsPlayerRoot(evt.collider.gameObject)) {
            assets = arrowBarrelImpactSounds;
        } else {
            int layer = evt.collider.gameObject.layer;

            if(characterLayers.Contains(layer))
                assets = arrowCharacterImpactSounds;
            else if(environmentLayers.Contains(layer))
                assets = arrowEnvironmentImpactSounds;
        }

        // Nothing plays when the layer is in neither mask or the chosen array is empty.
        if(assets != null && assets.Length > 0)
            AudioPlayer.Blast(assets.Random(), evt.arrow.trans.position);
    }
}
