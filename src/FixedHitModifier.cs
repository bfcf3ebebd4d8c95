/*
 * Multiplies the damage amount of each hit passed through it by a fixed factor.
 */
using UnityEngine;

public class FixedHitModifier : HitModifier {

    [SerializeField]
    private float damageMultiplier = 1f;

    public override HitData Modify(HitData data) {
        data.amount *= damageMultiplier;
        return data;
    }
}
