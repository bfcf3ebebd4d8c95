/// <summary>
/// Event Director for Legolas cutscene
/// </summary>
public class LegolasDirector : EventDirector
{
	private string eventId;

	/// <summary>
	/// This function is called when the object becomes enabled and active.
	/// </summary>
	protected void OnEnable()
	{
		GameEvents.Subscribe<TriggerLegolasAnim.LegolasTriggeredEvent>(OnEvent);
		GameEvents.Subscribe<ExitCutsceneEvent>(OnExitCutscene);
	}

	/// <summary>
	/// This function is called when the behaviour becomes disabled or inactive.
	/// </summary>
	protected void OnDisable()
	{
		GameEvents.Unsubscribe<TriggerLegolasAnim.LegolasTriggeredEvent>(OnEvent);
		GameEvents.Unsubscribe<ExitCutsceneEvent>(OnExitCutscene);
	}

	/// <summary>
	/// Sets the legolas behavior in the camera.
	/// </summary>
	/// <param name="evt">Legolas triggered event .</param>
	private void OnEvent(TriggerLegolasAnim.LegolasTriggeredEvent evt)
	{
		eventId = evt.identifier;
		ActivateBehaviour(evt.identifier);
	}

	/// <summary>
	/// Blends the triggered event's view out again when its cutscene ends.
	/// </summary>
	private void OnExitCutscene(ExitCutsceneEvent evt)
	{
		DeactivateBehaviour(eventId);
	}
};
