// Stand-in of the Unity engine: the world's objects, messages found by reflection (Awake, Start, Update... SendMessage), Destroy, SendMessageOptions. Only what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}

	internal static partial class Runtime
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static List<Object> destroyQueue = new List<Object>();
		static List<KeyValuePair<Object, float>> timedDestroys = new List<KeyValuePair<Object, float>>();

		internal sealed class Message
		{
			internal MethodInfo method;
			internal Type parameter;

			internal object Invoke(object target, object value)
			{
				object[] args = null;
				if (parameter != null)
					args = new object[] { value == null && parameter.IsValueType ? Activator.CreateInstance(parameter) : value };
				return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
		}

		internal sealed class MessageSet
		{
			internal Message Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnGUI, OnDisable, OnDestroy;
		}

		static Dictionary<Type, MessageSet> sets = new Dictionary<Type, MessageSet>();
		static Dictionary<Type, Dictionary<string, Message[]>> methods = new Dictionary<Type, Dictionary<string, Message[]>>();

		// Methods of that name with no or one parameter, public or not, declared in the type or a base class below the engine's own, most derived first.
		internal static Message[] Methods(Type type, string name)
		{
			Dictionary<string, Message[]> byName;
			if (!methods.TryGetValue(type, out byName))
				methods[type] = byName = new Dictionary<string, Message[]>();
			Message[] found;
			if (byName.TryGetValue(name, out found))
				return found;
			List<Message> list = new List<Message>();
			for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly && t != typeof(object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition || m.IsAbstract)
						continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length > 1)
						continue;
					Message msg = new Message();
					msg.method = m;
					msg.parameter = ps.Length == 1 ? ps[0].ParameterType : null;
					list.Add(msg);
				}
			return byName[name] = list.ToArray();
		}

		// The method a message with that value goes to: one taking the value, or one taking nothing.
		internal static Message Pick(Type type, string name, object value)
		{
			foreach (Message m in Methods(type, name))
				if (m.parameter == null || value == null || m.parameter.IsInstanceOfType(value))
					return m;
			return null;
		}

		static Message NoArgument(Type type, string name)
		{
			foreach (Message m in Methods(type, name))
				if (m.parameter == null)
					return m;
			return null;
		}

		internal static MessageSet MessagesOf(Type type)
		{
			MessageSet s;
			if (sets.TryGetValue(type, out s))
				return s;
			s = new MessageSet();
			s.Awake = NoArgument(type, "Awake");
			s.OnEnable = NoArgument(type, "OnEnable");
			s.Start = NoArgument(type, "Start");
			s.Update = NoArgument(type, "Update");
			s.LateUpdate = NoArgument(type, "LateUpdate");
			s.FixedUpdate = NoArgument(type, "FixedUpdate");
			s.OnGUI = NoArgument(type, "OnGUI");
			s.OnDisable = NoArgument(type, "OnDisable");
			s.OnDestroy = NoArgument(type, "OnDestroy");
			return sets[type] = s;
		}

		// Calls a message; one returning IEnumerator runs as a coroutine. An exception is reported and the caller goes on.
		internal static void Call(MonoBehaviour mb, Message m, object value)
		{
			if (m == null)
				return;
			try
			{
				IEnumerator routine = m.Invoke(mb, value) as IEnumerator;
				if (routine != null)
					StartCoroutine(mb, routine, m.method.Name);
			}
			catch (Exception e)
			{
				Report(e);
			}
		}

		internal static void Report(Exception e)
		{
			string text = e.ToString();
			Console.Error.WriteLine(text);
			EngineHost.Host.Errors.Add(text);
		}

		internal static void EngineError(string message)
		{
			Console.Error.WriteLine("Error: " + message);
			EngineHost.Host.Errors.Add(message);
		}

		internal static Component NewComponent(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = go;
			go.components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				mb.messages = MessagesOf(type);
				if (go.inScene)
					behaviours.Add(mb);
			}
			return c;
		}

		// Awake, then OnEnable when enabled (the object is active).
		internal static void Wake(MonoBehaviour mb)
		{
			mb.awoken = true;
			Call(mb, mb.messages.Awake, null);
			if (mb.isEnabled && !mb.destroyed && mb.go.activeInHierarchy)
				Call(mb, mb.messages.OnEnable, null);
		}

		// The object and those of its children that follow it have just become active (or inactive) in the hierarchy.
		internal static void ActivationChanged(GameObject go, bool active)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed)
					continue;
				if (active)
				{
					if (!mb.awoken)
						Wake(mb);
					else if (mb.isEnabled)
						Call(mb, mb.messages.OnEnable, null);
				}
				else
				{
					if (mb.awoken && mb.isEnabled)
						Call(mb, mb.messages.OnDisable, null);
					StopCoroutines(mb, null);
				}
			}
			foreach (Transform child in go.t.children.ToArray())
				if (child.go.selfActive)
					ActivationChanged(child.go, active);
		}

		// True when some behaviour of the object had a method to take it.
		internal static bool Send(GameObject go, string name, object value)
		{
			if (!go.activeInHierarchy)
				return false;
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed)
					continue;
				Message m = Pick(mb.GetType(), name, value);
				if (m != null)
				{
					received = true;
					Call(mb, m, value);
				}
			}
			return received;
		}

		internal static void QueueDestroy(Object obj, float t)
		{
			if (t > 0f)
				timedDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
			else if (!destroyQueue.Contains(obj))
				destroyQueue.Add(obj);
		}

		// End of frame: what Destroy asked for, and what has waited its time.
		internal static void DestroyQueued()
		{
			for (int i = 0; i < timedDestroys.Count; i++)
				if (Time.time >= timedDestroys[i].Value)
				{
					QueueDestroy(timedDestroys[i].Key, 0f);
					timedDestroys.RemoveAt(i--);
				}
			while (destroyQueue.Count > 0)
			{
				Object obj = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				DestroyNow(obj);
			}
			objects.RemoveAll(IsDestroyed);
			behaviours.RemoveAll(IsDestroyed);
		}

		static bool IsDestroyed(Object o)
		{
			return o.destroyed;
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				bool active = go.activeInHierarchy;
				if (go.t.parentT != null)
					go.t.parentT.children.Remove(go.t);
				go.t.parentT = null;
				DestroyTree(go, active);
			}
			else if (obj is Transform)
				EngineError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (obj is Component)
			{
				Component c = (Component)obj;
				Finish(c, c.go.activeInHierarchy);
				c.go.components.Remove(c);
			}
			else
				obj.destroyed = true;
		}

		static void DestroyTree(GameObject go, bool active)
		{
			foreach (Component c in go.components.ToArray())
				Finish(c, active);
			foreach (Transform child in go.t.children.ToArray())
				DestroyTree(child.go, active && child.go.selfActive);
			go.destroyed = true;
		}

		// OnDisable and OnDestroy for a behaviour that has woken; its coroutines and invokes end.
		static void Finish(Component c, bool active)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && mb.awoken && !mb.destroyed)
			{
				if (active && mb.isEnabled)
					Call(mb, mb.messages.OnDisable, null);
				Call(mb, mb.messages.OnDestroy, null);
			}
			if (mb != null)
			{
				StopCoroutines(mb, null);
			}
			c.destroyed = true;
		}

		// Host.Reset: every object goes without messages.
		internal static void Clear()
		{
			foreach (GameObject go in objects)
			{
				foreach (Component c in go.components)
					c.destroyed = true;
				go.destroyed = true;
			}
			objects.Clear();
			behaviours.Clear();
			destroyQueue.Clear();
			timedDestroys.Clear();
			ClearCoroutines();
		}
	}
}
