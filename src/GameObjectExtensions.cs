/*
 * Extension methods search a GameObject's hierarchy for components, upward through parents by
 * recursion and downward through children by name or condition, and also add missing components
 * and test ancestry. Parent searches check the object itself before its parent, so the nearest
 * match wins.
 */
using System;
using UnityEngine;

public static class GameObjectExtensions
{
  public static Component GetComponentInParents(this GameObject orig, Type componentType)
  {
    Component component = orig.GetComponent(componentType);
    if (component != null) { return component; }

    var parent = orig.transform.parent;
    return parent == null ? null : parent.GetComponentInParents(componentType);
  }

  public static T GetComponentInParents<T>(this GameObject orig) where T : Component
  {
    T component = orig.GetComponent<T>();
    if (component != null) { return component; }

    var parent = orig.transform.parent;
    return parent == null ? null : parent.GetComponentInParents<T>();
  }

  /// <summary>
  /// Each level tests all of its components of the type in order, and moves to the parent only when
  /// none passes the condition.
  /// </summary>
  public static Component GetComponentInParents(
    this GameObject orig, Type componentType, Func<Component, bool> condition)
  {
    var components = orig.GetComponents(componentType);
    foreach (var component in components)
    {
      if (condition(component)) { return component; }
    }

    var parent = orig.transform.parent;
    return parent == null ? null : parent.GetComponentInParents(componentType, condition);
  }

  /// <summary>
  /// The condition receives each T typed as Component, so it must cast to reach members of T.
  /// </summary>
  public static T GetComponentInParents<T>(this GameObject orig, Func<Component, bool> condition)
    where T : Component
  {
    var components = orig.GetComponents<T>();
    foreach (var component in components)
    {
      if (condition(component)) { return component; }
    }

    var parent = orig.transform.parent;
    return parent == null ? null : parent.GetComponentInParents<T>(condition);
  }

  /// <summary>
  /// Depth-first search that checks the object itself before its children. A matching object
  /// without T yields null, so the search moves on to that object's siblings but never searches its
  /// own children.
  /// </summary>
  public static T FindInChildren<T>(this GameObject go, string name) where T : UnityEngine.Component
  {
    if (go.name == name)
    {
      return go.GetComponent<T>();
    }
    T component = null;
    foreach (Transform child in go.transform)
    {
      component = child.gameObject.FindInChildren<T>(name);
      if (component != null)
      {
        return component;
      }
    }
    return null;
  }

  public static Component GetComponentInChildren(
    this GameObject orig, Type componentType, bool includeInactive)
  {
    // Unity's result includes the object itself, so this returns the first element, or null when
    // the array is empty.
    var components = orig.GetComponentsInChildren(componentType, includeInactive);
    foreach (var component in components)
    {
      return component;
    }
    return null;
  }

  public static T GetComponentInChildren<T>(this GameObject orig, bool includeInactive)
    where T : Component
  {
    var components = orig.GetComponentsInChildren<T>(includeInactive);
    foreach (var component in components)
    {
      return component;
    }
    return null;
  }

  public static T GetComponentInChildren<T>(
    this GameObject orig, bool includeInactive, Func<T, bool> condition) where T : Component
  {
    // Returns the first component, in Unity's order, that passes the condition, or null.
    var components = orig.GetComponentsInChildren<T>(includeInactive);
    foreach (var component in components)
    {
      if (condition(component)) { return component; }
    }
    return null;
  }

  public static T RequireComponent<T>(this GameObject orig) where T : Component
  {
    var returnValue = orig.GetComponent<T>();
    // Adds a component only when one is missing, so repeated calls return the same component.
    if (returnValue == null) { returnValue = orig.AddComponent<T>(); }
    return returnValue;
  }

  public static bool HasParent(this GameObject orig, Transform possibleParent)
  {
    // Starting at the object's own transform means go.HasParent(go.transform) returns true. A null
    // possibleParent never matches, because the loop stops before t is null.
    for (Transform t = orig.transform; t != null; t = t.parent)
    {
      if (t == possibleParent) { return true; }
    }
    return false;
  }
}
