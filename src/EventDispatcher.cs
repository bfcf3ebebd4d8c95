using System;
using System.Collections.Generic;

/**
 * Keeps the handlers of each event type; an event goes to the handlers subscribed to its type.
 */
public class EventDispatcher : IEventDispatcher
{
	private Dictionary<Type, Delegate> handlers = new Dictionary<Type, Delegate>();

	public void Subscribe<T>(Action<T> handler)
	{
		Delegate current;
		handlers.TryGetValue(typeof(T), out current);
		handlers[typeof(T)] = Delegate.Combine(current, handler);
	}

	public void Unsubscribe<T>(Action<T> handler)
	{
		Delegate current;
		if (handlers.TryGetValue(typeof(T), out current))
		{
			handlers[typeof(T)] = Delegate.Remove(current, handler);
		}
	}

	public void Invoke<T>(T eventObject)
	{
		Delegate current;
		if (handlers.TryGetValue(typeof(T), out current) && current != null)
		{
			((Action<T>)current)(eventObject);
		}
	}
}
