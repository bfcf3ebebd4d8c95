// Stand-in of the Unity engine: Component, Behaviour and MonoBehaviour (coroutines). Only what the game's scripts call.
using System;
using System.Collections;

namespace UnityEngine
{
	public partial class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject
		{
			get { return go; }
		}

		public Transform transform
		{
			get { return go.t; }
		}

		public override string name
		{
			get { return go != null ? go.name : base.name; }
			set
			{
				if (go != null)
					go.name = value;
				else
					base.name = value;
			}
		}

		public string tag
		{
			get { return go.tag; }
			set { go.tag = value; }
		}

		public T GetComponent<T>()
		{
			return go.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return go.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return go.GetComponentsInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return go.GetComponentsInChildren<T>(includeInactive);
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			go.SendMessage(methodName, value, options);
		}
	}

	public partial class Behaviour : Component
	{
		internal bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
					return;
				isEnabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && mb.awoken && !destroyed && go.inScene && go.activeInHierarchy)
					Runtime.Call(mb, value ? mb.messages.OnEnable : mb.messages.OnDisable, null);
			}
		}
	}

	public partial class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		internal int guiDepth;
		internal Runtime.MessageSet messages;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Runtime.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			Runtime.Message m = Runtime.Pick(GetType(), methodName, value);
			// Unlike a message, a coroutine started with a value needs a method that takes it.
			if (m == null || (value != null && m.parameter == null) || !typeof(IEnumerator).IsAssignableFrom(m.method.ReturnType))
			{
				Runtime.EngineError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator routine;
			try
			{
				routine = (IEnumerator)m.Invoke(this, value);
			}
			catch (Exception e)
			{
				Runtime.Report(e);
				return null;
			}
			return Runtime.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			Runtime.StopCoroutines(this, methodName);
		}

		public void StopAllCoroutines()
		{
			Runtime.StopCoroutines(this, null);
		}
	}
}
