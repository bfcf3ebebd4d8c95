using UnityEngine;

// A popup menu drawn over the interface until it is closed; the menus find it by its tag.
public abstract class PopupMenu : MonoBehaviour {
	private bool visible;

	public void Show() {
		visible = true;
	}

	public void Toggle() {
		visible = !visible;
	}

	protected void Close() {
		visible = false;
	}

	protected abstract void DrawGUI();

	private void OnGUI() {
		if (visible) {
			GUI.depth = -70;
			DrawGUI();
		}
	}
}
