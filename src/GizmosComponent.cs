using UnityEngine;

/**
 * Base of the components that draw editor gizmos: subclasses draw in DrawGizmos, sized by scale.
 */
public abstract class GizmosComponent : MonoBehaviour
{
	public float scale = 1.0f;

	protected void OnDrawGizmos()
	{
		DrawGizmos();
	}

	protected abstract void DrawGizmos();
}
