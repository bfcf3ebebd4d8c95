using UnityEngine;

// While a screen that depends on it is active, its key opens and closes the pause menu.
public class PauseScreenKey : InterfaceDependency {
	[SerializeField]
	private KeyCode key = KeyCode.Escape;

	private void Update() {
		if (Input.GetKeyDown(key)) {
			Hierarchy.GetComponentWithTag<PauseMenu>().Toggle();
		}
	}
}
