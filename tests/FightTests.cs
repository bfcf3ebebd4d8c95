/*
 * Tests quick-time barrel fights, scripted order sequences and mission goal monitors; each test
 * starts from a cleared world and ends with no errors recorded by Host. Runner, Transition,
 * WhenAttacker and WhenPlayed wire TSM states into chains that a state machine advances each
 * frame, and Transition gives a state exactly one way out. Goal and Monitor put goals into
 * GoalManager's static list and add the manager that evaluates them, so each goal test sets the
 * list before raising events. Segment builds straight river stretches that GameplayTests also
 * uses, and Character builds a Health on an entity of a given type.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using EngineHost;
using UnityEngine;
using Xunit;

// Quick-time fights, scripted orders and the goal monitors. State machines run in Update as the engine runs them,
// events come from the code that raises them; where physics would report a trigger entered, the test sends it.
public class FightTests
{
	// A state machine on that object, run each frame, over one state.
	internal static void Runner(GameObject go, State state)
	{
		// The machine's substates get this one state; running it each frame is what moves a state
		// or a transition chain forward.
		go.AddComponent<StateMachine>().substates.Add(state);
	}

	// The one way out of a state.
	internal static T Transition<T>(TSMState from, TSMState to) where T : TSMTransition
	{
		T t = from.gameObject.AddComponent<T>();
		World.Set(t, "_inputState", from);
		World.Set(t, "_outputState", to);
		// The state's transition list is replaced, not appended to, so a second call on the same
		// state drops the first transition.
		World.Set(from, "_transitions", new List<TSMTransition> { t });
		return t;
	}

	private static TSMQteStateTransition WhenAttacker(TSMState from, TSMState to, JumpTarget seat, bool occupied, params JumpOnBarrel.Phase[] phases)
	{
		// The transition fires when the seat's occupancy equals occupied and the attacker's
		// JumpOnBarrel phase is one of phases; the free-seat case passes none.
		TSMQteStateTransition t = Transition<TSMQteStateTransition>(from, to);
		World.Set(t, "jumpTarget", seat);
		World.Set(t, "occupied", occupied);
		World.Set(t, "validInStates", phases);
		return t;
	}

	private static void WhenPlayed(TSMState from, TSMState to, Animation animation, string clipName, float length)
	{
		// Leaves from once a clip of that length has played in animation. The clip is added under
		// its own name and is also set as from's clip.
		AnimationClip clip = new AnimationClip();
		clip.name = clipName;
		clip.length = length;
		animation.AddClip(clip, clipName);
		World.Set(from, "animationClip", clip);
		TSMWaitForAnimationTransition t = Transition<TSMWaitForAnimationTransition>(from, to);
		World.Set(t, "animator", animation);
		World.Set(t, "animationClip", clip);
	}

	[Fact]
	public void AnOrcLeapsOnThePlayersBarrelAndIsBeatenOffByHammeringTheActionButton()
	{
		World.Clear();
		GameObject cameraObject = new GameObject("Camera");
		CameraLayer cameraLayer = cameraObject.AddComponent<CameraLayer>();
		BarrelFightBehaviour fightView = cameraObject.AddComponent<BarrelFightBehaviour>();
		BarrelFightDirector director = cameraObject.AddComponent<BarrelFightDirector>();
		World.Set(director, "cameraLayer", cameraLayer);
		World.Set(director, "behaviour", fightView);

		// The player's barrel with a seat to jump on; its controls row until an orc is on the seat.
		GameObject player = new GameObject("Player");
		// Kept inactive until the seat, states and machine are wired, then activated together with
		// the orc.
		player.SetActive(false);
		Entity playerEntity = player.AddComponent<Entity>();
		player.AddComponent<Rigidbody>();
		Collider barrel = player.AddComponent<BoxCollider>();
		Animation playerAnimation = player.AddComponent<Animation>();
		GameObject seatObject = new GameObject("Seat");
		// The seat is on the Player layer, 1 unit above the barrel; the orc is parented to it once
		// it lands.
		seatObject.layer = LayerMask.NameToLayer("Player");
		seatObject.transform.parent = player.transform;
		seatObject.transform.localPosition = Vector3.up;
		JumpTarget seat = seatObject.AddComponent<JumpTarget>();
		World.Set(seat, "entity", playerEntity);
		TSMState rowing = player.AddComponent<TSMState>();
		TSMQtePlayerJumpState playerJump = player.AddComponent<TSMQtePlayerJumpState>();
		TSMQtePlayerFightState playerFight = player.AddComponent<TSMQtePlayerFightState>();
		World.Set(playerJump, "animator", playerAnimation);
		World.Set(playerJump, "rootTransform", player.transform);
		World.Set(playerJump, "weaponSwitcher", player.AddComponent<WeaponSwitcher>());
		World.Set(playerFight, "animator", playerAnimation);
		World.Set(playerFight, "entity", playerEntity);
		World.Set(playerFight, "jumpTarget", seat);
		// The player's chain: rowing to bracing while the orc leaps, bracing to fighting once the
		// orc fights, and fighting back to rowing when the seat is free again.
		WhenAttacker(rowing, playerJump, seat, true, JumpOnBarrel.Phase.JUMPING);
		WhenAttacker(playerJump, playerFight, seat, true, JumpOnBarrel.Phase.FIGHTING);
		WhenAttacker(playerFight, rowing, seat, false);
		TSMStateMachine controls = player.AddComponent<TSMStateMachine>();
		World.Set(controls, "_currentState", rowing);
		Runner(player, controls);

		// The orc on the bank: its one order is to jump on a free seat of a barrel that enters its trigger.
		GameObject orc = new GameObject("Orc");
		orc.SetActive(false);
		orc.transform.position = new Vector3(0f, 1f, 8f);
		Entity orcEntity = orc.AddComponent<Entity>();
		orcEntity.type = Entity.Type.ORC;
		Health orcHealth = orc.AddComponent<Health>();
		World.Set(orcHealth, "_entity", orcEntity);
		Animation orcAnimation = orc.AddComponent<Animation>();
		GameObject qte = new GameObject("Qte");
		qte.transform.parent = orc.transform;
		TSMQteOrcJumpState leap = qte.AddComponent<TSMQteOrcJumpState>();
		TSMQteOrcBuildupState landing = qte.AddComponent<TSMQteOrcBuildupState>();
		TSMQteFightState orcFight = qte.AddComponent<TSMQteFightState>();
		TSMQtePushedOffState pushedOff = qte.AddComponent<TSMQtePushedOffState>();
		foreach (TSMState state in new TSMState[] { leap, landing, orcFight, pushedOff })
			World.Set(state, "animator", orcAnimation);
		// The orc's chain: a 1 s leap, a 0.5 s landing, then the fight, which ends pushed off with
		// a successful-defence result.
		WhenPlayed(leap, landing, orcAnimation, "Leap", 1f);
		WhenPlayed(landing, orcFight, orcAnimation, "Land", 0.5f);
		World.Set(Transition<ToQteResultTransition>(orcFight, pushedOff), "resultType", BarrelFightCompleteEvent.Type.SUCCESSFULLY_DEFENDED);
		TSMStateMachine orcMachine = qte.AddComponent<TSMStateMachine>();
		World.Set(orcMachine, "_currentState", leap);
		JumpOnBarrel jumpOn = qte.AddComponent<JumpOnBarrel>();
		World.Set(jumpOn, "health", orcHealth);
		World.Set(jumpOn, "stateManchine", orcMachine);
		World.Set(jumpOn, "_rootTransform", orc.transform);
		World.Set(leap, "action", jumpOn);
		World.Set(leap, "rootTransform", orc.transform);
		World.Set(leap, "weaponSwitcher", orc.AddComponent<WeaponSwitcher>());
		World.Set(landing, "action", jumpOn);
		// The ambush trigger offers the seat of whatever barrel enters it, and that seat is the
		// target of the orc's one order.
		EntityTrigger ambush = new GameObject("Ambush").AddComponent<EntityTrigger>();
		JumpTargetProvider freeSeat = ambush.gameObject.AddComponent<JumpTargetProvider>();
		World.Set(freeSeat, "trigger", ambush);
		ScriptedActionSequence orders = orc.AddComponent<ScriptedActionSequence>();
		World.Set(orders, "initialOrderList", new List<Order> { new Order(jumpOn, freeSeat) });
		Runner(orc, orders);
		player.SetActive(true);
		orc.SetActive(true);
		// Two frames with no barrel in the ambush leave the order inactive.
		Host.Step(2);
		Assert.False(jumpOn.isActive);

		// The barrel passes the ambush: the orc leaps, the player braces, time slows.
		ambush.SendMessage("OnTriggerEnter", barrel);
		Host.Step(2);
		Assert.True(seat.Occupied);
		Assert.Same(playerJump, controls.CurrentState);
		Assert.True(Time.timeScale < 1f);
		// After 3.5 s the leap and landing have played, the orc sits under the seat and the fight
		// view is at full weight.
		Host.Run(3.5f);
		Assert.Same(seat.transform, orc.transform.parent);
		Assert.Same(orcFight, orcMachine.CurrentState);
		Assert.Same(playerFight, controls.CurrentState);
		Assert.Equal(1f, cameraLayer[fightView].weight);

		// Without input the fight goes on; hammering the action button wins it.
		Host.Run(1f);
		Assert.Same(playerFight, controls.CurrentState);
		// Each press gets two frames, and the loop stops as soon as the seat is free, with 20
		// presses at most.
		for (int i = 0; i < 20 && seat.Occupied; i++)
		{
			HostInput.PressKey(KeyCode.Mouse0);
			Host.Step(2);
		}
		Host.Step(2);
		// Winning kills the orc, pushes it off and returns the player to rowing. 2.5 s later the
		// fight view is gone and time runs at 1 again.
		Assert.False(orcHealth.alive);
		Assert.Equal(JumpOnBarrel.Phase.PUSHED_OFF, jumpOn.currentPhase);
		Assert.Same(rowing, controls.CurrentState);
		Host.Run(2.5f);
		Assert.Equal(0f, cameraLayer[fightView].weight);
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AnOrcWaitsForTheBarrelThenRunsToItsPostAndOnlyThenBecomesATarget()
	{
		World.Clear();
		GameObject post = new GameObject("Post");
		// The post is 6 units along x and turned 180 degrees, and the orc must end with both.
		post.transform.position = new Vector3(6f, 0f, 0f);
		post.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
		EntityTrigger lookout = new GameObject("Lookout").AddComponent<EntityTrigger>();
		TriggeredEntityTargetProvider barrelInSight = lookout.gameObject.AddComponent<TriggeredEntityTargetProvider>();
		World.Set(barrelInSight, "trigger", lookout);

		GameObject orc = new GameObject("Orc");
		orc.SetActive(false);
		Entity entity = orc.AddComponent<Entity>();
		entity.type = Entity.Type.ORC;
		// The orc starts as no valid target, and only the last order changes that.
		entity.IsValidTarget = false;
		Animation animation = orc.AddComponent<Animation>();
		AnimationClip run = new AnimationClip();
		run.name = "Run";
		run.length = 1f;
		run.wrapMode = WrapMode.Loop;
		animation.AddClip(run, "Run");
		MoveAction move = orc.AddComponent<MoveAction>();
		World.Set(move, "moveTransform", orc.transform);
		World.Set(move, "animationPlayer", animation);
		World.Set(move, "animationClips", new AnimationClip[] { run });
		ScriptedActionSequence sequence = orc.AddComponent<ScriptedActionSequence>();
		// Orders run in list order: wait until the lookout reports a target, move to the post,
		// then become a target.
		World.Set(sequence, "initialOrderList", new List<Order> {
			new Order(orc.AddComponent<WaitForTargetAction>(), barrelInSight),
			new Order(move, post.AddComponent<TransformTargetProvider>()),
			new Order(orc.AddComponent<EnableAsTargetAction>(), orc.AddComponent<TransformTargetProvider>())
		});
		Runner(orc, sequence);
		orc.SetActive(true);
		// Without a barrel in sight the orc stays at the origin.
		Host.Run(1f);
		Assert.Equal(Vector3.zero, orc.transform.position);

		GameObject player = new GameObject("Player");
		player.AddComponent<Entity>();
		// The collider of any entity in the lookout counts; here it is a bare player object.
		lookout.SendMessage("OnTriggerEnter", player.AddComponent<SphereCollider>());
		Host.Run(1f);
		// One second after the trigger the orc is about halfway along the 6 units, running and
		// still not a target. 1.5 s later it stands exactly at the post's pose and is a target.
		Assert.InRange(orc.transform.position.x, 2.5f, 3.5f);
		Assert.True(animation.IsPlaying("Run"));
		Assert.False(entity.IsValidTarget);

		Host.Run(1.5f);
		Assert.True(orc.transform.position == post.transform.position);
		Assert.True(orc.transform.rotation == post.transform.rotation);
		Assert.True(entity.IsValidTarget);
		Assert.Empty(Host.Errors);
	}

	private static MissionGoal<MissionType> Goal(MissionType type, int threshold)
	{
		// Title and description are the type name plus a suffix, and the threshold is the last
		// argument.
		return new MissionGoal<MissionType>(type, type + "_title", type + "_description", 100, threshold);
	}

	// The level's monitors for these goals, evaluated each frame.
	private static void Monitor(params MissionGoal<MissionType>[] goals)
	{
		// The static goal list is replaced before the manager is added, so the manager watches
		// only these goals.
		GoalManager.currentGoals = new List<MissionGoal<MissionType>>(goals);
		World.Add<GoalMonitorManager>();
	}

	private static Health Character(Entity.Type type)
	{
		GameObject go = new GameObject(type.ToString());
		// Inactive while the entity is linked to Health, then activated.
		go.SetActive(false);
		Entity entity = go.AddComponent<Entity>();
		entity.type = type;
		Health health = go.AddComponent<Health>();
		World.Set(health, "_entity", entity);
		go.SetActive(true);
		return health;
	}

	// A straight stretch of river, 100 long, from z on.
	internal static RiverSegment Segment(float z)
	{
		RiverSegment segment = World.Add<RiverSegment>();
		foreach (RiverConnectionPoint.Type type in new[] { RiverConnectionPoint.Type.IN, RiverConnectionPoint.Type.OUT })
		{
			RiverConnectionPoint point = World.Add<RiverConnectionPoint>(type.ToString());
			// IN is placed at z and OUT at z + 100, and they are added to the segment's points in
			// that order.
			point.transform.position = new Vector3(0f, 0f, type == RiverConnectionPoint.Type.IN ? z : z + 100f);
			point.segment = segment;
			World.Set(point, "_type", type);
			segment.connectionPoints.Add(point);
		}
		return segment;
	}

	[Fact]
	public void TheAgilityGoalNeedsItsDistanceRowedSinceTheLastObstacleHit()
	{
		World.Clear();
		RiverSegment first = Segment(0f), second = Segment(100f), stray = Segment(300f);
		// Connecting the first segment's way out to the same way in leaves the stray segment
		// unconnected, as the next assertion checks. The stray segment is also kept out of the
		// river.
		stray[1].ConnectTo(second[0], false);
		first[1].ConnectTo(second[0], false);
		Assert.Null(stray[1].connectedTo);
		River river = World.Add<River>();
		river.tag = "River";
		river.segments = new List<RiverSegment> { first, second };
		MissionGoal<MissionType> agility = Goal(MissionType.agility, 100);
		Monitor(agility);
		Transform player = new GameObject("Player").transform;

		// The count is distance rowed since the last hit. The hit at z = 90 restarts it, so at z =
		// 180 only 90 has been rowed and the goal of 100 is not met; at z = 195 it is 105 and the
		// goal is met.
		player.position = new Vector3(0f, 0f, 10f);
		GameEvents.Invoke(new PlayerEnteredSegmentEvent(player, first));
		Host.Step();
		player.position = new Vector3(0f, 0f, 90f);
		GameEvents.Invoke(new PlayerHitObstacleEvent());
		Host.Step();
		player.position = new Vector3(0f, 0f, 180f);
		GameEvents.Invoke(new PlayerEnteredSegmentEvent(player, second));
		Host.Step();
		Assert.False(agility.achieved);
		player.position = new Vector3(0f, 0f, 195f);
		Host.Step();
		Assert.True(agility.achieved);
		// A new tracker's total is the river's two segments of 100 each; the stray segment adds
		// nothing.
		Assert.Equal(200f, new PlayerDistanceTracker().totalDistance, 3);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheCombatGoalCountsOrcsThePlayerKilledSinceItsLastReset()
	{
		World.Clear();
		MissionGoal<MissionType> combat = Goal(MissionType.combat, 2);
		Monitor(combat);
		// Only player kills count. The companion's kill does not, and 50 damage leaves the third
		// orc alive, so one kill stands after the frame and a second one meets the threshold of 2.
		Character(Entity.Type.ORC).Damage(DamageType.PROJECTILE, Entity.Type.PLAYER, 200f);
		Character(Entity.Type.ORC).Damage(DamageType.MELEE, Entity.Type.COMPANION, 200f);
		Character(Entity.Type.ORC).Damage(DamageType.PROJECTILE, Entity.Type.PLAYER, 50f);
		Host.Step();
		Assert.False(combat.achieved);
		Character(Entity.Type.ORC).Damage(DamageType.PROJECTILE, Entity.Type.PLAYER, 200f);
		Host.Step();
		Assert.True(combat.achieved);

		// After Reset the count restarts, so one more kill is 1 of 2.
		combat.Reset();
		Character(Entity.Type.ORC).Damage(DamageType.PROJECTILE, Entity.Type.PLAYER, 200f);
		Host.Step();
		Assert.False(combat.achieved);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheMarksmanGoalTakesTheShareOfThePlayersArrowsThatHitWhenTheRideEnds()
	{
		World.Clear();
		MissionGoal<MissionType> sixty = Goal(MissionType.marksman, 60), seventy = Goal(MissionType.marksman, 70);
		Monitor(sixty, seventy);
		Arrow mine = World.Add<Arrow>(), theirs = World.Add<Arrow>();
		mine.ownerType = Entity.Type.PLAYER;
		theirs.ownerType = Entity.Type.ORC;
		// The player fires 3 arrows and hits with 2, about 67 %, so the 60 goal is met and the 70
		// one is not; the orc's arrows count toward neither.
		for (int i = 0; i < 3; i++)
			GameEvents.Invoke(new ArrowFiredEvent(mine, null));
		GameEvents.Invoke(new ArrowFiredEvent(theirs, null));
		GameEvents.Invoke(new ArrowImpactEvent(mine, null));
		GameEvents.Invoke(new ArrowImpactEvent(mine, null));
		GameEvents.Invoke(new ArrowImpactEvent(theirs, null));
		Host.Step();
		// The share is judged only on GameFinishedEvent, which is handled within Invoke, so the
		// assertions follow it without a frame.
		Assert.False(sixty.achieved);

		GameEvents.Invoke(new GameFinishedEvent());
		Assert.True(sixty.achieved);
		Assert.False(seventy.achieved);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void UndyingAndDodgerGoalsAllowTheirThresholdOfPlayerDeathsAndArrowHitsWhenTheRideEnds()
	{
		World.Clear();
		MissionGoal<MissionType> undying0 = Goal(MissionType.undying, 0), undying1 = Goal(MissionType.undying, 1);
		MissionGoal<MissionType> dodger0 = Goal(MissionType.dodger, 0), dodger1 = Goal(MissionType.dodger, 1);
		Monitor(undying0, undying1, dodger0, dodger1);
		Health player = Character(Entity.Type.PLAYER);
		// 30 + 20 + 80 = 130 damage kills the player once, and one of the hits was an arrow, so a
		// threshold of 0 fails both goals and a threshold of 1 passes both. The orc's death does
		// not count as the player's.
		player.Damage(DamageType.PROJECTILE, Entity.Type.ORC, 30f);
		player.Damage(DamageType.COLLISION, Entity.Type.NONE, 20f);
		player.Damage(DamageType.COLLISION, Entity.Type.NONE, 80f);
		Character(Entity.Type.ORC).Damage(DamageType.PROJECTILE, Entity.Type.PLAYER, 200f);
		Host.Step();
		Assert.False(undying1.achieved);

		GameEvents.Invoke(new GameFinishedEvent());
		Assert.False(undying0.achieved);
		Assert.True(undying1.achieved);
		Assert.False(dodger0.achieved);
		Assert.True(dodger1.achieved);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheAssistGoalCountsOrcsKilledOnACompanionsBarrelWhenTheRideEnds()
	{
		World.Clear();
		MissionGoal<MissionType> one = Goal(MissionType.assist, 1), two = Goal(MissionType.assist, 2);
		Monitor(one, two);
		GameObject orc = new GameObject("Orc"), companionSeat = new GameObject("CompanionSeat"), playerSeat = new GameObject("PlayerSeat");
		playerSeat.layer = LayerMask.NameToLayer("Player");
		// Only a kill on a companion's seat counts. A defended fight and a kill on the
		// Player-layer seat do not, so the count is 1.
		GameEvents.Invoke(new BarrelFightCompleteEvent(orc, companionSeat, BarrelFightCompleteEvent.Type.ATTACKER_KILLED));
		GameEvents.Invoke(new BarrelFightCompleteEvent(orc, companionSeat, BarrelFightCompleteEvent.Type.SUCCESSFULLY_DEFENDED));
		GameEvents.Invoke(new BarrelFightCompleteEvent(orc, playerSeat, BarrelFightCompleteEvent.Type.ATTACKER_KILLED));
		Host.Step();
		Assert.False(one.achieved);

		GameEvents.Invoke(new GameFinishedEvent());
		Assert.True(one.achieved);
		Assert.False(two.achieved);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ACompanionsFightOnABarrelWithNoAttackerLeftStillEndsAsDefended()
	{
		World.Clear();
		GameObject companion = new GameObject("Companion");
		companion.SetActive(false);
		Entity entity = companion.AddComponent<Entity>();
		entity.type = Entity.Type.COMPANION;
		JumpTarget seat = new GameObject("Seat").AddComponent<JumpTarget>();
		World.Set(seat, "entity", entity);
		TSMQteCompanionFightState fight = companion.AddComponent<TSMQteCompanionFightState>();
		World.Set(fight, "animator", companion.AddComponent<Animation>());
		World.Set(fight, "entity", entity);
		World.Set(fight, "jumpTarget", seat);
		// The curve rises from 0.5 at 0 to 1 at 1. With nobody on the seat, the fight still ends
		// exactly once, as defended, within 1.5 s.
		World.Set(fight, "fightCurve", new AnimationCurve(new Keyframe(0f, 0.5f), new Keyframe(1f, 1f)));
		List<BarrelFightCompleteEvent> ended = new List<BarrelFightCompleteEvent>();
		// Every completed-fight event raised is collected, so the test can check there is just
		// one.
		GameEvents.Subscribe<BarrelFightCompleteEvent>(ended.Add);
		Runner(companion, fight);
		companion.SetActive(true);

		Host.Run(1.5f);
		Assert.Equal(BarrelFightCompleteEvent.Type.SUCCESSFULLY_DEFENDED, Assert.Single(ended).type);
		Assert.Empty(Host.Errors);
	}
}
