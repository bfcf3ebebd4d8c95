// Hides the HUD elements below it while any caller of a DisableHudEvent still asks for it.
public class HUDVisibilityController : InterfaceVisibilityController {
	protected void OnEnable() {
		GameEvents.Subscribe<DisableHudEvent>(OnDisableHud);
	}

	protected void OnDisable() {
		GameEvents.Unsubscribe<DisableHudEvent>(OnDisableHud);
	}

	private void OnDisableHud(DisableHudEvent evt) {
		if (evt.state) {
			AddHider(evt.caller);
		} else {
			RemoveHider(evt.caller);
		}
	}
}
