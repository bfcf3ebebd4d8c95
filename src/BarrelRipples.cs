/*
 * Spawns splash objects under a moving barrel with a coroutine started in Start. It waits for an
 * interval that shrinks or grows with the barrel's speed. Then, if the barrel is fast enough and a
 * surface on the mask lies under foamTrans, it spawns particles facing along the velocity and a
 * splash with a random horizontal heading.
 */
using UnityEngine;
using System.Collections;

public class BarrelRipples : MonoBehaviour
{
    [SerializeField]
    private LayerMask mask;

    [SerializeField]
    private Transform foamTrans;

    [SerializeField]
    private GameObject splash;

    [SerializeField]
    private GameObject splashParticles;

    [SerializeField]
    private Barrel barrel;

    [SerializeField]
    private float minInterval;

    [SerializeField]
    private float minVelocity;

    [SerializeField]
    private float maxInterval;

    [SerializeField]
    private float maxVelocity;

    protected void Start()
    {
        StartCoroutine("EmitSplash");
    }

    IEnumerator EmitSplash()
    {
        Vector3 emitPos = Vector3.zero;
        Quaternion emitRot = Quaternion.identity;

        while (true) {
            float bVel = barrel.rigidbody.velocity.magnitude;
            // Maps speed into 0 to 1 between minVelocity and maxVelocity. Mathf.Lerp clamps it, so
            // for min 2, max 10 and speed 6 the wait is halfway between minInterval and
            // maxInterval.
            float v = (bVel - minVelocity) / (maxVelocity - minVelocity);
            yield return new WaitForSeconds(Mathf.Lerp(minInterval,maxInterval,v));
            RaycastHit hit;

            // The ray starts 1 unit above foamTrans and runs 1.4 units down, so it finds surfaces
            // up to 0.4 below the foam point.
            if(bVel > minVelocity && Physics.Raycast(foamTrans.position + 1f * foamTrans.up, -foamTrans.up, out hit, 1.4f, mask))
            { 
                // Uses the foam x and z but the hit height, raised 0.05 so the splash sits just
                // above the surface.
                emitPos = new Vector3(foamTrans.position.x, hit.point.y + 0.05f, foamTrans.position.z);

                emitRot = Quaternion.LookRotation(barrel.rigidbody.velocity, hit.normal);
                Instantiate(splashParticles, emitPos, emitRot);

                emitRot = Quaternion.LookRotation(new Vector3(
                    -1f + Random.value * 2f,
                    0f,
                    -1f + Random.value * 2f
                ), hit.normal);
                Instantiate(splash, emitPos, emitRot);
            }
        }
    }
}
