using System.Collections.Generic;

// A screen that puts its dependencies in force while it is active.
public abstract class DependentInterfaceScreen : InterfaceScreen {
	private List<InterfaceDependency> dependencies;

	public abstract List<InterfaceDependency> OnDefineDependencies();

	protected override void Activate() {
		base.Activate();
		dependencies = OnDefineDependencies();
		foreach (InterfaceDependency dependency in dependencies) {
			dependency.AddDependent(this);
		}
	}

	protected override void Deactivate() {
		base.Deactivate();
		foreach (InterfaceDependency dependency in dependencies) {
			dependency.RemoveDependent(this);
		}
	}
}
