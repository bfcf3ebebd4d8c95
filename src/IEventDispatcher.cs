/*
 * Contract for subscribing, unsubscribing and invoking handlers keyed by event type T.
 */
using System;

public interface IEventDispatcher
{
    void Subscribe<T>(Action<T> handler);
    void Unsubscribe<T>(Action<T> handler);
    void Invoke<T>(T eventObject);
}
