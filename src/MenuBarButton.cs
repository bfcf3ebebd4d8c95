/*
 * Serialized inspector entry for one MenuBar toggle; MenuBar reads and overwrites IsOn on every
 * GUI pass.
 */
using System;
using UnityEngine;

[Serializable]
public class MenuBarButton {
    [SerializeField] public MenuBarButtonType Type;
    [SerializeField] public GUIStyleAsset Style;
    [SerializeField] public GUISystem.Rectangle Rectangle;
    public bool IsOn;
}
