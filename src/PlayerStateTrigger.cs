/*
 * While an entity is inside, blocks the configured player states (COMBAT by default) on its
 * PlayerStateMonitor. The block is keyed by this trigger, and the same key is passed to
 * ReleaseStates when the entity exits.
 */
using UnityEngine;

public class PlayerStateTrigger : EntityTrigger
{
	[SerializeField] PlayerStateMonitor.PlayerState[] blockStates = new PlayerStateMonitor.PlayerState[]{PlayerStateMonitor.PlayerState.COMBAT};

	protected void OnEnable ()
	{
		onEntityEnter += OnEnter;
		onEntityExit += OnExit;
	}

	protected void OnDisable ()
	{
		onEntityEnter -= OnEnter;
		onEntityExit -= OnExit;
	}

	void OnEnter (Entity e)
	{
		var psm = e.GetComponentInChildren<PlayerStateMonitor>();
		if (psm != null)
			psm.BlockStates (this, blockStates);
	}

	void OnExit (Entity e)
	{
		var psm = e.GetComponentInChildren<PlayerStateMonitor>();
		if (psm != null)
			psm.ReleaseStates (this);
	}
}
