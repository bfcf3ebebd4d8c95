using UnityEngine;

//Generic class that monitors a specific input
public class TSMTypedInputTransition : TSMInputTransition
{
	[SerializeField]
	private PlayerInput.ButtonType type;

	public override bool HasInput 
	{ 
		get { return PlayerInput.GetInput(type); }
	}
}
