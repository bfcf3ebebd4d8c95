using UnityEngine;

//Checks if an action input (X) has happened
public class TSMActionInputTransition : TSMInputTransition
{
	public override bool HasInput 
	{ 
		get { return PlayerInput.GetInput(PlayerInput.ButtonType.SHOOTING); }
	}
}
