using UnityEngine;

// A popup menu drawn over the interface until it is closed; the menus find it by its tag.
public abstract class PopupMenu : MonoBehaviour {
	private bool visible;
	private int toggledFrame = -1;

	public void Show() {
		visible = true;
	}

	// A menu button reports its click in both the MouseDown and the Repaint pass of the frame,
	// so only the first toggle of a frame is taken.
	public void Toggle() {
		if (toggledFrame == Time.frameCount) {
			return;
		}
		toggledFrame = Time.frameCount;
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
