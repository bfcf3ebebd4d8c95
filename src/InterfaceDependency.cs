using System.Collections.Generic;
using UnityEngine;

// Something screens depend on: it is enabled only while at least one active screen depends on it.
public class InterfaceDependency : MonoBehaviour {
	private List<InterfaceScreen> dependents = new List<InterfaceScreen>();

	private void Awake() {
		enabled = dependents.Count > 0;
	}

	internal void AddDependent(InterfaceScreen screen) {
		dependents.Add(screen);
		enabled = true;
	}

	internal void RemoveDependent(InterfaceScreen screen) {
		dependents.Remove(screen);
		enabled = dependents.Count > 0;
	}
}
