/*
 * Each frame it sets the renderer material's _TintColor from the distance to the main camera. At
 * or beyond startFadeDist the original colour is kept. Nearer than that, the colour is blended
 * toward the same colour with endAlpha.
 */
using UnityEngine;

public class FadeAlphaBasedOnCameraDistance : MonoBehaviour {

    [SerializeField]
    private float startFadeDist;

    [SerializeField]
    private float endFadeDist;

    [SerializeField]
    private float endAlpha;

    Color startCol;

    Transform _trans;
    Transform trans {
        get {
            if (_trans == null) {
                _trans = transform;
            }
            return _trans;
        }
    }

    float dist;

    void Start() {
        startCol = renderer.material.GetColor("_TintColor");
    }

    void Update() {
        dist = Vector3.Distance(trans.position, Camera.main.transform.position);
        if (dist >= startFadeDist) {
            renderer.material.SetColor("_TintColor", startCol);
        }
        else {
            // E.g. start 10, end 2, distance 6 gives t = 0.5, halfway between the two alphas;
            // Color.Lerp clamps t, so closer than endFadeDist stays at endAlpha.
            renderer.material.SetColor("_TintColor", Color.Lerp(new Color(startCol.r, startCol.g, startCol.b, endAlpha), startCol, (dist - endFadeDist)/(startFadeDist-endFadeDist)));
        }
    }
}
