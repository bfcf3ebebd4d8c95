/*
 * Acts as the in-game screen that depends on the pause screen key and turns game events into
 * screen transitions. Finishing sends "Finished", a main-menu request sends "MainMenu" and a
 * replay request sends "PlayAgain".
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameState : DependentInterfaceScreen{
	
	#region operations on dependencies

	private List<InterfaceDependency> FindDependencies(){
		return new List<InterfaceDependency>(){transform.GetComponentInParents<DependencyManager>().GetDependency<PauseScreenKey>()};
	}

	#endregion
	
	public override List<InterfaceDependency> OnDefineDependencies(){
		return FindDependencies();
	}

    protected override void Activate() {
		base.Activate();
		// Handlers are subscribed only while the screen is active, and each needs a matching
		// Unsubscribe in Deactivate or events keep reaching an inactive screen.
		GameEvents.Subscribe<GameFinishedEvent>(OnFinished);
		GameEvents.Subscribe<RequestMainMenuEvent>(ToMainMenu);
		GameEvents.Subscribe<ReplayEvent>(Replay);
    }
	
	protected override void Deactivate() {
		base.Deactivate();
		GameEvents.Unsubscribe<GameFinishedEvent>(OnFinished);
		GameEvents.Unsubscribe<RequestMainMenuEvent>(ToMainMenu);
		GameEvents.Unsubscribe<ReplayEvent>(Replay);
	}
	
	private void Replay(ReplayEvent e){
		SendEvent("PlayAgain");
	}
	
	private void ToMainMenu(RequestMainMenuEvent evt){
		SendEvent("MainMenu");
	}
	
	private void OnFinished(GameFinishedEvent gfe){
		SendEvent("Finished");
	}
}
