using UnityEngine;

// A part of the HUD: drawn while it is visible (alpha above zero).
public abstract class HUDElement : MonoBehaviour {
	public float alpha = 1f;

	protected abstract void DrawGUI();

	private void OnGUI() {
		if (alpha > 0f) {
			DrawGUI();
		}
	}
}
