/// <summary>
/// Event Director for Legolas cutscene
/// </summary>
public class LegolasDirector : EventDirector
{
	/// <summary>
	/// This function is called when the object becomes enabled and active.
	/// </summary>
	protected void OnEnable()
	{
		GameEvents.Subscribe<TriggerLegolasAnim.LegolasTriggeredEvent>(OnEvent);
	}

	/// <summary>
	/// This function is called when the behaviour becomes disabled or inactive.
	/// </summary>
	protected void OnDisable()
	{
		GameEvents.Unsubscribe<TriggerLegolasAnim.LegolasTriggeredEvent>(OnEvent);
	}

	/// <summary>
	/// Sets the legolas behavior in the camera.
	/// </summary>
	/// <param name="evt">Legolas triggered event .</param>
	private void OnEvent(TriggerLegolasAnim.LegolasTriggeredEvent evt)
	{
		ActivateBehaviour(evt.identifier);
	}
};
