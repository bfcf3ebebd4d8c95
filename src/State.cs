/*
 * Base class for states. Activate sets isActive before calling the OnActivate hook, Deactivate
 * clears it after OnDeactivate, and each then raises its event; subclasses supply IsValid and may
 * override Run.
 */
using System;
using UnityEngine;

public abstract class State : MonoBehaviour {
	
	public bool isActive { get; private set; }

	/// <summary>
	/// The empty default handler lets the events be raised even when nothing has subscribed.
	/// </summary>
	public event Action<State> onActivate =  (State a) => {};
	public event Action<State> onDeactivate =  (State a) => {};

	private void Start()
	{
		
	}

	public void Activate() {
		isActive = true;
		OnActivate();
		onActivate(this);
	}

	public void Deactivate() {
		OnDeactivate();
		isActive = false;
		onDeactivate(this);
	}

	protected virtual void OnActivate() { }
	protected virtual void OnDeactivate() { }

	public virtual void Run() { }
	public abstract bool IsValid();
}
