using UnityEngine;

/**
 * Constraint that is only valid after a barrel fight has completed with the given result
 */
public class ToQteResultTransition : TSMTransition
{
	[SerializeField]
	private BarrelFightCompleteEvent.Type resultType;

	private bool _isValid;



	public override bool IsValid
	{
		get { return _isValid; }
	}



	/** Lifetime **********************************************************************************/
	
	protected void OnEnable()
	{
		GameEvents.Subscribe<BarrelFightCompleteEvent>(OnEvent);
	}
	
	protected void OnDisable()
	{
		GameEvents.Unsubscribe<BarrelFightCompleteEvent>(OnEvent);
	}
	
	
	
	/** Events ************************************************************************************/
	
	private void OnEvent(BarrelFightCompleteEvent evt)
	{
		if (gameObject.HasParent(evt.attacker.transform) && evt.type == resultType)
		{
			_isValid = true;
		}
	}
}
