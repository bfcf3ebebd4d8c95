using UnityEngine;

/**
 * Base of the components that change a hit before Health applies it (cover, cutscenes, quick-time
 * fights, fixed multipliers). Health only asks enabled modifiers.
 */
public abstract class HitModifier : MonoBehaviour
{
	public abstract HitData Modify(HitData data);
}
