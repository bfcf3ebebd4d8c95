/*
 * Draws a row of configured toggle buttons on each GUI pass, keeping their on/off state in the
 * MenuBarButton entries. Raises OnButtonStateChanged with the button type and new state only when
 * a click flips it.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class MenuBar : MonoBehaviour {
    [SerializeField] public List<MenuBarButton> Buttons;

    public event Action<MenuBarButtonType, bool> OnButtonStateChanged = delegate { };

    void OnGUI() {
        foreach(MenuBarButton buttonConfig in Buttons) {
            bool originalState = buttonConfig.IsOn;
            buttonConfig.IsOn = GUI.Toggle(
                    buttonConfig.Rectangle.currentRect,
                    buttonConfig.IsOn,
                    string.Empty,
                    buttonConfig.Style);
            // Comparing with the state saved for each button, rather than using GUI.changed,
            // limits the event to the toggle that actually changed.
            if(buttonConfig.IsOn != originalState) {
                OnButtonStateChanged(buttonConfig.Type, buttonConfig.IsOn);
            }
        }
    }
}
