using UnityEngine;

/**
 * Receives the ragdoll that Ragdoll.CreateAlignedRagdoll builds, for a caller that yields on the
 * call and reads the ragdoll afterwards.
 */
public class RagdollReturner
{
	public GameObject ragdoll;
}
