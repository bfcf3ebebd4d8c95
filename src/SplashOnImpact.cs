/*
 * Spawns one splash effect and sound the first time this object's trigger touches something on the
 * water layers, at an override transform if one is set.
 */
using UnityEngine;

public class SplashOnImpact : MonoBehaviour
{

    [SerializeField]
    private GameObject impactSplash;
    [SerializeField]
    private LayerMask waterLayer;
    [SerializeField] private AudioAsset splashSFX;
    [SerializeField]
    private Transform overrideTransform;

    private bool spawnedSplash = false;
    private void Start()
    {
    }

    private void OnTriggerEnter(Collider c)
    {
        if (waterLayer.Contains(c.gameObject.layer) && !spawnedSplash)
        {
            Transform trans;

            if (overrideTransform != null)
            {
                trans = overrideTransform;
            }
            else
            {
                trans = transform;
            }

            // The splash keeps the prefab's own orientation, whatever this object's rotation.
            Instantiate(impactSplash, trans.position, Quaternion.identity);
            // The flag makes later water contacts do nothing, so the splash happens once per
            // instance.
            spawnedSplash = true;
            AudioPlayer.Blast(splashSFX, trans.position);
        }
    }
}
