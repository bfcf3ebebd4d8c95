/*
 * Static wrapper over Unity's Input that maps game actions to fixed axis names, buttons and keys.
 * Movement input is clamped to length 1, and mouse movement is scaled by per-axis sensitivities.
 * GetInput translates a ButtonType into a held, pressed-this-frame or key check. Shooting is
 * refused while the pointer is over any enabled UI button.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public static class PlayerInput {


    const string COVER_BUTTON = "Cover";
    const string ACTION_BUTTON = "Fire1";
    const string ZOOM_BUTTON = "Fire2";

    const string HORIZONTAL_INPUT_AXIS = "Horizontal";
    const string VERTICAL_INPUT_AXIS = "Vertical";

    const string HORIZONTAL_MOUSE_AXIS = "Mouse X";
    const string VERTICAL_MOUSE_AXIS = "Mouse Y";

    private static float horizontalMouseSensitivity = 1f;
    private static float verticalMouseSensitivity = 1f;

    public static Vector2 GetDirectionalInput(bool useRawInput = false) {
        Vector2 inputDirection = useRawInput ?
            new Vector2(Input.GetAxisRaw(HORIZONTAL_INPUT_AXIS), Input.GetAxisRaw(VERTICAL_INPUT_AXIS))
            : new Vector2(Input.GetAxis(HORIZONTAL_INPUT_AXIS), Input.GetAxis(VERTICAL_INPUT_AXIS));

        // Diagonal input (1, 1) becomes about (0.707, 0.707), so diagonals are not faster.
        return Vector2.ClampMagnitude(inputDirection, 1);
    }

    public static Vector2 GetDirectionalMouseInput(bool useRawInput = false) {
        Vector2 inputDirection = useRawInput ?
            new Vector2(Input.GetAxisRaw(HORIZONTAL_MOUSE_AXIS) * horizontalMouseSensitivity, Input.GetAxisRaw(VERTICAL_MOUSE_AXIS) * verticalMouseSensitivity)
            : new Vector2(Input.GetAxis(HORIZONTAL_MOUSE_AXIS) * horizontalMouseSensitivity, Input.GetAxis(VERTICAL_MOUSE_AXIS) * verticalMouseSensitivity);
        // Unlike movement, mouse input is not clamped.
        return inputDirection;
    }

    public enum ButtonType {
        SHOOTING,
        MELEE,
        COVER,
        RESPAWN,
        ZOOM,
        SKIP_CUTSCENE
    }

	public static bool GetInput(ButtonType type) {
		switch (type) {
            // SHOOTING and MELEE share Fire1: shooting while it is held away from UI buttons,
            // melee only on the frame it is pressed.
            case ButtonType.SHOOTING: return IsInputPosition() && Input.GetButton(ACTION_BUTTON);
			case ButtonType.MELEE: return Input.GetButtonDown(ACTION_BUTTON);
			case ButtonType.COVER: return Input.GetButton(COVER_BUTTON);
            case ButtonType.RESPAWN: return Input.GetKeyDown(KeyCode.R);
            case ButtonType.ZOOM: return Input.GetButton(ZOOM_BUTTON);
            // SKIP_CUTSCENE reuses the zoom button, triggering on its press frame.
            case ButtonType.SKIP_CUTSCENE: return Input.GetButtonDown(ZOOM_BUTTON);
		}
		// Unhandled button types read as not pressed.
		return false;
	}

    public static bool IsInputPosition() {
        Vector2 pos = Input.mousePosition;
        // Input.mousePosition counts y from the bottom of the screen; this flips it to count from
        // the top before the rectangles are tested.
        pos.y = Screen.height - pos.y;
        // UI buttons are looked up by tag on every call.
        List<AVButton> buttons = Hierarchy.GetComponentsWithTag<AVButton>("UI");
        foreach (AVButton b in buttons) {
            if (b.enabled) {
                Rect r = b.Rectangle;
                if (r.Contains(pos)) {
                    return false;
                }
            }
        }
        return true;
    }
}
