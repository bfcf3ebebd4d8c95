using UnityEngine;

//Checks if a cover input has happened
public class TSMCoverInputTransition : TSMInputTransition
{
	public override bool HasInput 
	{ 
		get { return PlayerInput.GetInput(PlayerInput.ButtonType.COVER); }
	}
}
