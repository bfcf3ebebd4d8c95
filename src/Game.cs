/*
 * Defines the in-game interface screen, which declares no dependencies and returns an empty list.
 */
using System.Collections.Generic;
using UnityEngine;

public class Game : DependentInterfaceScreen {
	#region operations on dependencies
	
	private List<InterfaceDependency> FindDependencies(){
		return new List<InterfaceDependency>();
	}
	
	#endregion
	
	public override List<InterfaceDependency> OnDefineDependencies(){
		return FindDependencies();
	}
}
