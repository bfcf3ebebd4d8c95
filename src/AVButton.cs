/*
 * Base for HUD toggle buttons: subclasses map Rectangle and IsOn onto outside state, and DrawGUI
 * draws a style-only toggle, writes the result back to IsOn and fires onClick whenever GUI.changed
 * is set.
 */
using UnityEngine;

public abstract class AVButton : HUDElement {
    [SerializeField] GUIStyleAsset _style;

    public GUIStyleAsset Style {
        get {return _style;}
    }

    public abstract Rect Rectangle { get; }

    public abstract bool IsOn { get; set; }

    protected override void DrawGUI() {
        GUI.depth = -9999;
        IsOn = GUI.Toggle(Rectangle, IsOn, string.Empty, Style);
        if(GUI.changed) {
            onClick();
        }
    }

    public event System.Action onClick = delegate { };

    protected void ForceClick() {
        IsOn = !IsOn;
        onClick();
    }
}
