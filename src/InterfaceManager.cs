using System;
using System.Collections.Generic;
using UnityEngine;

// Runs the screens of a level: activates the first one and, when the current screen sends an
// event, follows the transition listed for that screen and event to the next screen.
public class InterfaceManager : MonoBehaviour {
	[Serializable]
	public class Transition {
		public InterfaceScreen from;
		public string eventName;
		public InterfaceScreen to;
	}

	public InterfaceScreen firstScreen;
	public List<Transition> transitions = new List<Transition>();

	public event Action<InterfaceScreen> onScreenActivated = delegate { };
	public event Action<InterfaceScreen> onScreenDeactivated = delegate { };

	private InterfaceScreen current;

	private void Start() {
		Open(firstScreen);
	}

	public bool IsActive(string screenName) {
		return current != null && current.name == screenName;
	}

	// Events of a screen that is no longer the current one, and events without a transition, are ignored.
	internal void SendEvent(InterfaceScreen sender, string eventName) {
		if (sender != current) {
			return;
		}
		foreach (Transition transition in transitions) {
			if (transition.from == sender && transition.eventName == eventName) {
				current = null;
				sender.Close();
				onScreenDeactivated(sender);
				Open(transition.to);
				return;
			}
		}
	}

	// The activated event comes before the screen's Activate, which may already send it on.
	private void Open(InterfaceScreen screen) {
		current = screen;
		onScreenActivated(screen);
		screen.Open(this);
	}
}
