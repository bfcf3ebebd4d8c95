using UnityEngine;

// Holds the dependencies of the screens below it, one of each type.
public class DependencyManager : MonoBehaviour {
	public T GetDependency<T>() where T : InterfaceDependency {
		T dependency = GetComponentInChildren<T>();
		if (dependency == null) {
			dependency = gameObject.AddComponent<T>();
		}
		return dependency;
	}
}
