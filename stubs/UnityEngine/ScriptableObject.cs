// Stand-in of the Unity engine: ScriptableObject (CreateInstance fills serialized fields with blanks, then Awake and OnEnable). Only what the game's scripts call.
using System;

namespace UnityEngine
{
	public partial class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			Placeholders.Fill(so, 0);
			foreach (string message in new string[] { "Awake", "OnEnable" })
				foreach (Runtime.Message m in Runtime.Methods(type, message))
					if (m.parameter == null)
					{
						try
						{
							m.Invoke(so, null);
						}
						catch (Exception e)
						{
							Runtime.Report(e);
						}
						break;
					}
			return so;
		}

		public static T CreateInstance<T>()
		{
			return (T)(object)CreateInstance(typeof(T));
		}
	}
}
