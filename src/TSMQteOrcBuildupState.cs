using UnityEngine;

/**
 * State to wait for the Orc to arrive
 */
public class TSMQteOrcBuildupState : TSMQteBuildupState
{
	[SerializeField]
	private JumpOnBarrel action;



	/** TSM Lifetime ******************************************************************************/
	
	protected override void OnActivate()
	{
		base.OnActivate();

		// Gather the Orc after the cutscene
		action.rootTransform.parent = action.target;
		action.rootTransform.localPosition = Vector3.zero;
		action.rootTransform.localRotation = Quaternion.identity;
	}
}
