/*
 * Derives the player's state from whichever watched State components are active, and reconfigures
 * the rigidbody and orc collider whenever that state changes. Blockers disable the states they
 * list, and releasing one recomputes which states are enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerStateMonitor : MonoBehaviour {
	
	public enum PlayerState {
		NAVIGATION, COMBAT, QUICKTIME, COVER
	}
	
	[System.Serializable]
	protected class StateMonitor {
		public PlayerState playerState;
		public State[] implementorStates;
	}
	
	[SerializeField] StateMonitor[] setsToWatch;
	[SerializeField] RigidbodyConfigurator rigidbodyConfigurator;
	
	[SerializeField] Collider orcCollider;
	
	Dictionary<MonoBehaviour, PlayerState[]> blockedStates = new Dictionary<MonoBehaviour, PlayerState[]>();

	public PlayerState currentState { get; private set; }
	
	void Start () {
		// currentState starts at its default, NAVIGATION, so Start applies that configuration once
		// before any change happens.
		OnStateUpdate();
	}
	
	protected void Update() {
		PlayerState newState = GetState();

		if(newState != currentState) {
			currentState = newState;
			OnStateUpdate();
		}
	}
	
	void OnStateUpdate() {
		// The configuration is looked up by the enum's name, e.g. "COMBAT".
		rigidbodyConfigurator.SetConfiguration(currentState.ToString());
		orcCollider.enabled = (currentState == PlayerState.QUICKTIME);
	}
	
	PlayerState GetState() {
		// The order of setsToWatch sets priority: the first set with an active state wins, and
		// NAVIGATION applies when none is active.
		foreach (StateMonitor m in setsToWatch) {
			foreach (State state in m.implementorStates) {
				if (state.isActive) {
					return m.playerState;
				}
			}
		}
		return PlayerState.NAVIGATION;
	}

	public void BlockStates(MonoBehaviour blocker, params PlayerState[] blockStates) {
		blockedStates[blocker] = blockStates;
		UpdateBlocked();
	}

	public void ReleaseStates(MonoBehaviour blocker) {
		blockedStates.Remove(blocker);
		UpdateBlocked();
	}

	void UpdateBlocked() {
		// All states are re-enabled first, so one blocker's release cannot leave disabled any
		// state that no remaining blocker lists.
		foreach(PlayerState s in System.Enum.GetValues(typeof(PlayerState))) {
			SetAllowed(s,true);
		}
		foreach(PlayerState[] states in blockedStates.Values) {
			foreach(PlayerState state in states) {
				SetAllowed(state,false);
			}
		}
	}

	void SetAllowed(PlayerState state, bool allowed) {
		foreach(StateMonitor m in setsToWatch) {
			if(m.playerState == state) {
				foreach(State s in m.implementorStates) {
					s.enabled = allowed;
				}
			}
		}
	}
}
