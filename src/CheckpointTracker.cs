/*
 * Subclasses expose a saved pose through the abstract checkpoint property, and CheckpointState
 * holds that position and rotation, given directly or copied from a transform when constructed.
 */
using UnityEngine;

public abstract class CheckpointTracker : MonoBehaviour
{
	// ------- Public/Abstract API

	public abstract CheckpointState checkpoint { get; }

	// ------- Helpers

	public class CheckpointState
	{
		public Vector3 position;
		public Quaternion rotation;

		public CheckpointState(Vector3 position, Quaternion rotation)
		{
			this.position = position;
			this.rotation = rotation;
		}

		public CheckpointState(Transform transform)
		{
			this.position = transform.position;
			this.rotation = transform.rotation;
		}
	}
}
