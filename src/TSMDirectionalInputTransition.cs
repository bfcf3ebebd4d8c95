using UnityEngine;

//Checks if the player is moving in a certain direction
public class TSMDirectionalInputTransition : TSMInputTransition
{
	public override bool HasInput 
	{ 
		get { return PlayerInput.GetDirectionalInput(true).sqrMagnitude > 0.01f;}
	}
}
