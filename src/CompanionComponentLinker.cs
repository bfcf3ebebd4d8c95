/*
 * Sets componentsToAssign to the child Animation so it is in place before the base Start runs.
 */
using UnityEngine;

public class CompanionComponentLinker : DynamicComponentLinker
{
	protected void Start()
	{
		FindComponents();
		base.Start();
	}

	private void FindComponents()
	{
		Component animation = GetComponentInChildren<Animation>();

		componentsToAssign = new[] { animation };
	}
}
