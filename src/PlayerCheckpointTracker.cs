/*
 * Reports the checkpoint of the object tagged Player. While no such object is found, it falls back
 * to this object's own pose from Awake and retries the lookup on each access.
 */
using UnityEngine;

public class PlayerCheckpointTracker : CheckpointTracker {
	
	private CheckpointTracker _player;
	private CheckpointTracker.CheckpointState spawnpoint;

	private CheckpointTracker player {
		get {
			if(_player == null) {
				_player = Hierarchy.GetComponentWithTag<CheckpointTracker>("Player");
			}
			return _player;
		}
	}

	public override CheckpointTracker.CheckpointState checkpoint { 
		get {
			return (player == null) ? spawnpoint : player.checkpoint;
		} 
	}
		
	protected void Awake () {
		spawnpoint = new CheckpointState(transform.position,transform.rotation);
	}
}
