/*
 * While alive, listens for ArrowFiredEvent and spawns an ArrowFlare just ahead of the arrow when
 * an orc arrow is fired at a target on layer 10; arrows without a target are ignored.
 */
using UnityEngine;

public class ArrowFlareSpawner : MonoBehaviour 
{
    [SerializeField]
    public ArrowFlare flarePrefab;

    float k_ArrowLength = 0.6f;
    
    private void Start()
    {
        GameEvents.Subscribe<ArrowFiredEvent>(SpawnFlare);
    }
    
    private void OnDestroy()
    {
        GameEvents.Unsubscribe<ArrowFiredEvent>(SpawnFlare);
    }

    private void SpawnFlare(ArrowFiredEvent evt)
    {
        if(evt.target == null)
            return;

        if (evt.arrow.ownerType == Entity.Type.ORC && evt.target.gameObject.layer == 10)
        {
            // Moves forward along the arrow's facing by k_ArrowLength, so the flare sits 0.6 units
            // ahead of the arrow transform.
            Vector3 position = evt.arrow.transform.position + evt.arrow.transform.forward * k_ArrowLength;

            ArrowFlare flare = Instantiate(flarePrefab, position, Quaternion.identity) as ArrowFlare;
            flare.Shine();
        }
    }
}
