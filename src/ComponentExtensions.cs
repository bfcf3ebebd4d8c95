/*
 * Component-side forms of the parent searches and HasParent test. Each one passes its arguments
 * unchanged to the same-named extension on the component's gameObject. Results, null handling and
 * whether the object itself is searched therefore all come from that GameObject extension. Nothing
 * is added here.
 */
using System;
using UnityEngine;

/**
 * The parent searches of GameObjectExtensions, called on a component: each searches from the
 * component's own object.
 */
public static class ComponentExtensions
{
	public static Component GetComponentInParents(this Component component, Type componentType)
	{
		return component.gameObject.GetComponentInParents(componentType);
	}

	public static T GetComponentInParents<T>(this Component component) where T : Component
	{
		return component.gameObject.GetComponentInParents<T>();
	}

	/// <summary>
	/// The condition is handed on as it is, so the GameObject form decides which candidates it is
	/// asked about.
	/// </summary>
	public static Component GetComponentInParents(this Component component, Type componentType, Func<Component, bool> condition)
	{
		return component.gameObject.GetComponentInParents(componentType, condition);
	}

	public static T GetComponentInParents<T>(this Component component, Func<Component, bool> condition) where T : Component
	{
		return component.gameObject.GetComponentInParents<T>(condition);
	}

	public static bool HasParent(this Component component, Transform possibleParent)
	{
		return component.gameObject.HasParent(possibleParent);
	}
}
