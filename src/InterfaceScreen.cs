using UnityEngine;

// One screen of the interface flow. Its InterfaceManager activates it and keeps it enabled only
// while it is the current screen, so its OnGUI and Update run only then.
public class InterfaceScreen : MonoBehaviour {
	private InterfaceManager manager;

	protected virtual void Awake() {
		enabled = false;
	}

	protected virtual void Activate() {
		enabled = true;
	}

	protected virtual void Deactivate() {
		enabled = false;
	}

	protected void SendEvent(string eventName) {
		manager.SendEvent(this, eventName);
	}

	internal void Open(InterfaceManager manager) {
		this.manager = manager;
		Activate();
	}

	internal void Close() {
		Deactivate();
	}
}
