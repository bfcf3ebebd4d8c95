/*
 * One-shot lens flare flash: Shine starts a coroutine that drives the LensFlare brightness along
 * shineCurve for shineTime seconds and then destroys the object, so each instance shines once.
 */
using System.Collections;

using UnityEngine;

public class ArrowFlare : MonoBehaviour 
{
    LensFlare flare;

    [SerializeField]
    public AnimationCurve shineCurve;

    [SerializeField]
    public float shineTime = 0.4f;

    private void Awake()
    {
        flare = GetComponent<LensFlare>();
    }

    public void Shine()
    {
        StartCoroutine(ShineCo());
    }

    private IEnumerator ShineCo()
    {
        float time = 0;

        while(time < shineTime)
        {
            // The curve is sampled on normalized time from 0 to 1; for example, with shineTime
            // 0.4, the frame at 0.2 s reads shineCurve(0.5).
            flare.brightness = shineCurve.Evaluate(time / shineTime);

            time += Time.deltaTime;

            yield return null;
        }
        
        Destroy(gameObject);
    }
}
