using UnityEngine;

/**
 * A request whose answer comes later: state tells how far it is, result holds the answer once
 * DONE. Start returns what a coroutine yields on to wait for the end.
 */
public abstract class Request<T>
{
	public RequestState state { get; protected set; }
	public T result { get; protected set; }

	public abstract Coroutine Start();
}
