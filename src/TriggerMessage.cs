/*
 * Help popup drawn while any entity is inside the trigger. On each GUI pass it asks
 * PlacementManager for an offset for this popup, then draws the panel, icon, optional header and
 * message text, all shifted by that offset. When an entity exits, the popup unregisters from
 * PlacementManager.
 */
using UnityEngine;

public class TriggerMessage : EntityTrigger
{
	[SerializeField] protected string headerKey = string.Empty;
	[SerializeField] protected string messageKey = string.Empty;
	[SerializeField] protected GUIStyleAsset headerStyle;
	[SerializeField] protected GUIStyleAsset textStyle;
	[SerializeField] protected Texture2D icon;

	PlacementManager placement;

	void Start () {
		placement = Hierarchy.GetComponentWithTag<PlacementManager>("PlacementManager");
		onEntityExit += OnExit;
	}

	void OnExit (Entity entity) {
		placement.Unregister (this);
	}
	
	protected void OnGUI () {
		if (HasInsiders) {
			// The same offset is added to every sub-rectangle, so the panel, icon and texts move
			// together.
			var offset = placement.RequestOffset (this, GUISystem.Master.Get (GUISystem.hud.help_popup));
			HobbitUI.BackgroundPanel (HobbitUI.BackgroundPanelStyle.POPUP, GUISystem.Master.Get (GUISystem.hud.help_popup) + offset);
			GUI.DrawTexture (GUISystem.Master.Get (GUISystem.hud.help_icon) + offset, icon);
			if (!string.IsNullOrEmpty(headerKey))
            {
    			// Both keys are translated from the "game" table and upper-cased; an empty
    			// headerKey skips the header while the message is always drawn.
    			TextUtils.Label (GUISystem.Master.Get (GUISystem.hud.help_header) + offset, Localization.Translate("game", headerKey).ToCachedUpper(), headerStyle);
            }
            TextUtils.Label (GUISystem.Master.Get (GUISystem.hud.help_text) + offset, Localization.Translate("game", messageKey).ToCachedUpper(), textStyle);
		}
	}
}
