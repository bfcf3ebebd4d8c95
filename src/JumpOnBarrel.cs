/*
 * Runs a barrel fight through a TSMStateMachine and exposes its current state as a Phase. The
 * target is fetched only while inactive and then held, and the action never completes by itself.
 * Activation subscribes to hits and starts the machine, and deactivation undoes both and unparents
 * the root. A non-melee hit raises a fight-complete event marking the attacker killed.
 */
using UnityEngine;
using System.Collections.Generic;

public class JumpOnBarrel : ScriptedAction
{
	public enum Phase
	{
		IDLE,
		JUMPING,
		LANDING,
		FIGHTING,
        PUSHED_OFF,
        SHOT_OFF
	}

	/// <summary>
	/// GetCurrentPhase matches with IsAssignableFrom, so subclasses of these states map too, and
	/// any other state reads as IDLE.
	/// </summary>
	public static readonly Dictionary<System.Type, Phase> phaseLookup = new Dictionary<System.Type, Phase>
	{
		{ typeof(TSMQteJumpState), Phase.JUMPING },
		{ typeof(TSMQteBuildupState), Phase.LANDING },
		{ typeof(TSMQteFightState), Phase.FIGHTING },
        { typeof(TSMQtePushedOffState), Phase.PUSHED_OFF },
        { typeof(TSMQteShotOffState), Phase.SHOT_OFF }
	};
	
	[SerializeField]
	private Health health;

	[SerializeField]
	private TSMStateMachine stateManchine;

	[SerializeField]
	private Transform _rootTransform;
	public Transform rootTransform { get { return _rootTransform; } }

    public Transform target { get; private set; }

	private Phase _currentPhase;
	public Phase currentPhase
	{
		get
		{
			return _currentPhase;
		}
		private set
		{
			_currentPhase = value;
		}
	}

	public override bool IsValid()
	{
		if (!base.IsValid())
			return false;

        if (!isActive) {
            target = targetProvider.GetTarget();
        }
		return target != null;
	}

	public override bool IsComplete()
	{
		return false;
	}

	protected override void OnActivate()
	{
		base.OnActivate();
		health.onHit += OnHit;
		stateManchine.Activate();
	}
	
	protected override void OnDeactivate()
	{
		base.OnDeactivate();
		health.onHit -= OnHit;
		stateManchine.Deactivate();

		// Un-parent our root!
		rootTransform.parent = null;
	}

	public override void Run()
	{
		base.Run();
		// The phase is read before the machine runs, so it reflects the state left by the previous
		// Run.
		currentPhase = GetCurrentPhase();
		stateManchine.Run();
	}

	private Phase GetCurrentPhase()
	{
		System.Type currType = stateManchine.CurrentState.GetType();
		foreach (var kvp in phaseLookup)
		{
			if (kvp.Key.IsAssignableFrom(currType))
				return kvp.Value;
		}

		return Phase.IDLE;
	}

	void OnHit(HitData data)
	{
		if (data.type != DamageType.MELEE)
		{
			GameEvents.Invoke(new BarrelFightCompleteEvent(rootTransform.gameObject, target.gameObject, BarrelFightCompleteEvent.Type.ATTACKER_KILLED));
		}
	}
}
