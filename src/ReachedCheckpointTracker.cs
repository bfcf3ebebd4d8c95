/*
 * Remembers the last checkpoint-tagged trigger this object entered, starting from its own
 * transform in Awake.
 */
using UnityEngine;

public class ReachedCheckpointTracker : CheckpointTracker
{
    private CheckpointState lastCheckpoint;

    public override CheckpointState checkpoint { get { return lastCheckpoint; } }

    protected void Awake()
    {
        lastCheckpoint = new CheckpointState(transform);
    }

    protected void OnTriggerEnter(Collider c)
    {
        if (c.tag != "Checkpoint")
            return;

        BoxCollider bc = c as BoxCollider;
        // For box colliders the box's world-space centre is used instead of the object's origin,
        // with the collider's rotation.
        lastCheckpoint = bc == null ?
            new CheckpointState(c.transform) :
            new CheckpointState(bc.transform.TransformPoint(bc.center), bc.transform.rotation);
    }
}
