using UnityEngine;
using System.Reflection;

/**
 * Links components that only exist at run time (such as the Animation of a model instantiated
 * under this object) into the scripts below this object: on Start, every serialized field of a
 * script in this object or its children that is still empty and can hold one of
 * componentsToAssign gets it. Subclasses fill componentsToAssign before calling Start.
 */
public class DynamicComponentLinker : MonoBehaviour
{
	protected Component[] componentsToAssign = new Component[0];

	protected void Start()
	{
		foreach (MonoBehaviour script in GetComponentsInChildren<MonoBehaviour>(true))
		{
			for (System.Type t = script.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.IsPublic || field.IsDefined(typeof(SerializeField), false))
					{
						Link(script, field);
					}
				}
			}
		}
	}

	private void Link(MonoBehaviour script, FieldInfo field)
	{
		if ((field.GetValue(script) as Object) != null)
			return;

		foreach (Component c in componentsToAssign)
		{
			if (c != null && field.FieldType.IsInstanceOfType(c))
			{
				field.SetValue(script, c);
				return;
			}
		}
	}
}
