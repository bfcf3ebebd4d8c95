using UnityEngine;

/**
 * Builds a ragdoll in the pose of an animated model: the prefab is instantiated where the model's
 * root stands, and every transform in it takes the local position and rotation of the transform
 * at the same path under the model's root. The result is yielded on so that the caller waits for
 * the ragdoll's first physics step before it removes the model.
 */
public static class Ragdoll
{
	public static YieldInstruction CreateAlignedRagdoll(GameObject root, GameObject prefab, RagdollReturner returner = null)
	{
		Transform rootTransform = root.transform;
		GameObject ragdoll = (GameObject)Object.Instantiate(prefab, rootTransform.position, rootTransform.rotation);
		Align(rootTransform, ragdoll.transform);

		if (returner != null)
		{
			returner.ragdoll = ragdoll;
		}
		return new WaitForFixedUpdate();
	}

	private static void Align(Transform source, Transform target)
	{
		foreach (Transform child in target)
		{
			Transform match = source.Find(child.name);
			if (match != null)
			{
				child.localPosition = match.localPosition;
				child.localRotation = match.localRotation;
				Align(match, child);
			}
		}
	}
}
