/*
 * Interface screen that, while active, forwards replay and main-menu requests as screen events and
 * announces its start and end with cutscene events, which the hit modifier and HUD toggler react
 * to.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * Base class used for playing Cutscenes
 */
public class Cutscene : DependentInterfaceScreen
{
	[SerializeField]
	private bool skipInEditor;
	
	

	/** Dependencies ******************************************************************************/
	
	public override List<InterfaceDependency> OnDefineDependencies()
	{
		// Searches up the parents for the DependencyManager; the pause screen key is the only
		// dependency.
		var manager = ComponentExtensions.GetComponentInParents<DependencyManager>(transform);
		return new List<InterfaceDependency> { manager.GetDependency<PauseScreenKey>() };
	}


	
	/** Abstract API Impl *************************************************************************/

	protected override void Activate()
	{
		base.Activate();

		GameEvents.Subscribe<RequestMainMenuEvent>(ToMainMenu);
		GameEvents.Subscribe<ReplayEvent>(Replay);
		GameEvents.Invoke(new EnterCutsceneEvent());

		// Skipping comes after subscribing and announcing, so the skip goes through the usual Next
		// event.
		if (skipInEditor && Application.isEditor)
		{
			Skip();
		}
	}
	
	protected override void Deactivate()
	{
		base.Deactivate();

		GameEvents.Unsubscribe<RequestMainMenuEvent>(ToMainMenu);
		GameEvents.Unsubscribe<ReplayEvent>(Replay);
		GameEvents.Invoke(new ExitCutsceneEvent());
	}



	/** GameEvent listeners ***********************************************************************/
	
	public void Skip()
	{
		SendEvent("Next");
	}

	private void Replay(ReplayEvent e)
	{
		SendEvent("PlayAgain");
	}

	private void ToMainMenu(RequestMainMenuEvent evt)
	{
		SendEvent("MainMenu");
	}
}
