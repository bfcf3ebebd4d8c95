/*
 * Tests the ride's rowing, arrows, hit modifiers, hit reactions, barricades, death and respawn,
 * and pickups, checking Health, Score or the interface after frames run by Host. Character, Bow,
 * Water and Barrel build scene pieces while inactive and activate them once wired, so components
 * start with their fields already set. Tests that read Score empty GoalManager's static goal list
 * first. Runner, Transition and Segment come from FightTests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EngineHost;
using UnityEngine;
using Xunit;

// The ride's rowing, combat and survival through the river, Health, its hit modifiers, the trackers and Score. The stand-in's
// physics casts rays and moves bodies but reports no contacts, so a test sends a collision or a trigger entered itself.
public class GameplayTests
{
	// An object of the given entity type whose Health applies the given modifiers; left inactive for more components.
	private static Health Character(string name, Entity.Type type, params HitModifier[] modifiers)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		Entity entity = go.AddComponent<Entity>();
		entity.type = type;
		Health health = go.AddComponent<Health>();
		World.Set(health, "_entity", entity);
		// The modifiers array is kept as given; a call with none passes an empty array.
		World.Set(health, "modifiers", modifiers);
		return health;
	}

	private static Score NewScore()
	{
		// The static goal list is emptied before Score is added, and one frame lets Score start.
		GoalManager.currentGoals = new List<MissionGoal<MissionType>>();
		Score score = World.Add<Score>();
		Host.Step();
		return score;
	}

	// The player's bow as the scene holds it: the action button held aims along the main camera, released it fires an arrow.
	private static void Bow()
	{
		// The aim state aims along the camera tagged MainCamera.
		new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
		GameObject player = new GameObject("Player");
		player.SetActive(false);
		TSMState idle = player.AddComponent<TSMState>();
		TSMAimState aim = player.AddComponent<TSMAimState>();
		TSMStateMachine controls = player.AddComponent<TSMStateMachine>();
		World.Set(controls, "_currentState", idle);
		// Pressing the action button goes from idle to aim, and the release transition goes back,
		// which is when the arrow leaves.
		FightTests.Transition<TSMActionInputTransition>(idle, aim);
		World.Set(FightTests.Transition<TSMActionInputTransition>(aim, idle), "mode", TSMInputTransition.Mode.RELEASE);
		Rigidbody body = player.AddComponent<Rigidbody>();
		// Without gravity the body holding the aim state stays in place.
		body.useGravity = false;
		World.Set(aim, "rigidBody", body);
		World.Set(aim, "animator", player.AddComponent<Animation>());
		World.Set(aim, "_targeting", player.AddComponent<PlayerTargeting>());
		World.Set(aim, "arrowPlaceHolder", player.transform);
		Arrow arrow = (Arrow)Resources.Load("Arrow", typeof(Arrow));
		// A mask of -1 has every bit set, so the arrow can hit any layer.
		arrow.hitLayers = -1;
		World.Set(aim, "arrowPrefab", arrow.gameObject);
		FightTests.Runner(player, controls);
		player.SetActive(true);
	}

	// A click of the action button, then the arrow's flight.
	private static void Shoot()
	{
		// The click is at the centre of the screen, then 0.3 s lets the arrow fly.
		HostInput.Click(Screen.width / 2, Screen.height / 2);
		Host.Run(0.3f);
	}

	private static readonly Color Still = new Color(0.5f, 0.5f, 0f), Downstream = new Color(0.5f, 1f, 0f);

	// A segment's water as the scene paints it: a flat mesh 100 long from z on, on the Water layer, its vertex colours holding the flow.
	private static RiverSegment Water(float z, Color flow)
	{
		RiverSegment segment = FightTests.Segment(z);
		Mesh mesh = new Mesh();
		// A 20-wide quad from x -10 to 10 over z to z + 100, made of two triangles, with normals
		// up and tangents along +z.
		mesh.vertices = new[] { new Vector3(-10f, 0f, z), new Vector3(-10f, 0f, z + 100f), new Vector3(10f, 0f, z), new Vector3(10f, 0f, z + 100f) };
		mesh.triangles = new[] { 0, 1, 2, 1, 3, 2 };
		mesh.normals = Enumerable.Repeat(Vector3.up, 4).ToArray();
		mesh.tangents = Enumerable.Repeat(new Vector4(0f, 0f, 1f, 1f), 4).ToArray();
		mesh.colors = Enumerable.Repeat(flow, 4).ToArray();
		segment.gameObject.layer = LayerMask.NameToLayer("Water");
		// The filter and the collider share the one mesh.
		segment.gameObject.AddComponent<MeshFilter>().sharedMesh = mesh;
		segment.gameObject.AddComponent<MeshPainter>();
		segment.gameObject.AddComponent<MeshCollider>().sharedMesh = mesh;
		return segment;
	}

	// The player's barrel as the scene holds it, on the water at that place, rowed by its row state.
	private static PlayerBarrel Barrel(Vector3 position)
	{
		new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
		Health health = Character("Player", Entity.Type.PLAYER);
		GameObject player = health.gameObject;
		player.tag = "Player";
		player.transform.position = position;
		Rigidbody body = player.AddComponent<Rigidbody>();
		player.AddComponent<ReachedCheckpointTracker>();
		PlayerBarrel barrel = player.AddComponent<PlayerBarrel>();
		TSMRowState row = player.AddComponent<TSMRowState>();
		World.Set(row, "animator", player.AddComponent<Animation>());
		World.Set(row, "rb", body);
		World.Set(row, "floatingInfo", barrel);
		FightTests.Runner(player, row);
		World.Set(barrel, "health", health);
		World.Set(barrel, "controls", row);
		World.Set(barrel, "respawnWhenStuck", false);
		World.Set(barrel, "barrelImpactEffect", new GameObject("Splinters"));
		// Activated last, so the barrel starts with its health, controls and impact effect set.
		player.SetActive(true);
		return barrel;
	}

	[Fact]
	public void TheBarrelFloatsTurnsByTheSteerKeysAndTheFlowCarriesItToTheRiversEndWhichFinishesTheRide()
	{
		HudTests.GameLevel();
		InterfaceManager manager = UnityEngine.Object.FindObjectOfType<InterfaceManager>();
		Assert.True(manager.IsActive("GameState"));
		River river = World.Add<River>();
		river.tag = "River";
		// Both segments flow downstream at the river's speed of 40.
		river.speed = 40f;
		RiverSegment first = Water(0f, Downstream), last = Water(100f, Downstream);
		first[1].ConnectTo(last[0], false);
		PlayerBarrel barrel = Barrel(new Vector3(0f, 0f, 10f));
		List<RiverSegment> entered = new List<RiverSegment>();
		barrel.onSegmentChanged += entered.Add;

		// A quarter second of the right steer key turns the nose toward +x while the barrel floats
		// near y = 0 on the first segment.
		HostInput.HoldKey(KeyCode.RightArrow);
		Host.Run(0.25f);
		HostInput.ReleaseKey(KeyCode.RightArrow);
		Assert.InRange(barrel.transform.position.y, -0.05f, 0.05f);
		Assert.InRange(barrel.transform.forward.x, 0.5f, 1f);
		Assert.Equal(new[] { first }, entered);
		Assert.True(manager.IsActive("GameState"));

		// The last segment's way out leads nowhere: the ride finishes, through the outro (its clips are blank) to the game finished screen.
		Host.Run(4f);
		// Over the next 4 s the flow carries the barrel into the last segment. That segment's
		// unconnected way out ends the ride, and the interface reaches GameFinished.
		Assert.Equal(new[] { first, last }, entered);
		Assert.True(manager.IsActive("GameFinished"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ArrowsKillAnArmouredOrcOnlyOnceItsHealthIsGoneAndTheKillScores()
	{
		World.Clear();
		Score score = NewScore();
		GameObject armourObject = new GameObject("Armour");
		FixedHitModifier armour = armourObject.AddComponent<FixedHitModifier>();
		// Armour halves damage.
		World.Set(armour, "damageMultiplier", 0.5f);
		Health orc = Character("Orc", Entity.Type.ORC, armour);
		orc.gameObject.AddComponent<BoxCollider>();
		orc.transform.position = new Vector3(0f, 0f, 20f);
		orc.gameObject.SetActive(true);
		Bow();

		// From 100, one arrow leaves 25, so each arrow takes 75 through the armour; no kill yet,
		// so no score.
		Shoot();
		Assert.True(orc.alive);
		Assert.Equal(25f, orc.health);
		Assert.Equal(0, (int)score.score);

		// The second arrow takes the last 25. The orc dies and the kill scores 125, all of it base
		// score.
		Shoot();
		Assert.False(orc.alive);
		Assert.Equal(125, (int)score.baseScore);
		Assert.Equal(125, (int)score.score);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void CoverBlocksAHitThatLandsOutOfCover()
	{
		World.Clear();
		GameObject coverObject = new GameObject("Cover");
		TSMCoverState cover = coverObject.AddComponent<TSMCoverState>();
		CoverModifier modifier = coverObject.AddComponent<CoverModifier>();
		World.Set(modifier, "coverStates", new State[] { cover });
		Health player = Character("Player", Entity.Type.PLAYER, modifier);
		player.gameObject.SetActive(true);
		int hits = 0;
		player.onHit += data => hits++;

		// Out of cover, 40 damage leaves 60.
		player.Damage(DamageType.PROJECTILE, Entity.Type.ORC, 40f);
		Assert.Equal(60f, player.health);

		// With the cover state active the same hit is blocked. Health stays 60, and onHit was
		// raised only for the first hit.
		cover.Activate();
		player.Damage(DamageType.PROJECTILE, Entity.Type.ORC, 40f);
		Assert.Equal(60f, player.health);
		Assert.Equal(1, hits);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AHitReactionLastsUntilTheClipOfTheLatestHitHasPlayed()
	{
		World.Clear();
		Health orc = Character("Orc", Entity.Type.ORC);
		Animation animation = orc.gameObject.AddComponent<Animation>();
		AnimationClip clip = new AnimationClip();
		clip.name = "Hit";
		clip.length = 1f;
		animation.AddClip(clip, "Hit");
		HitState reaction = orc.gameObject.AddComponent<HitState>();
		World.Set(reaction, "animationPlayer", animation);
		World.Set(reaction, "hitAnimationClips", new[] { clip });
		World.Set(reaction, "dodgeHitsFromTypes", new List<Entity.Type>());
		World.Set(reaction, "health", orc);
		orc.gameObject.SetActive(true);

		// Hits at 0 s and 0.6 s with a 1 s clip. At 1.2 s the first clip would be done but the
		// second runs to 1.6 s, so the reaction is still valid; at 1.8 s it is not.
		orc.Damage(DamageType.PROJECTILE, Entity.Type.PLAYER, 10f);
		Host.Run(0.6f);
		orc.Damage(DamageType.PROJECTILE, Entity.Type.PLAYER, 10f);
		Host.Run(0.6f);
		Assert.True(reaction.IsValid());
		Host.Run(0.6f);
		Assert.False(reaction.IsValid());
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ABarricadeBreaksAfterItsBlockTimeAndAgainOnceItIsPutBack()
	{
		World.Clear();
		GameObject barricade = new GameObject("Barricade");
		barricade.SetActive(false);
		GameObject planks = new GameObject("Planks");
		planks.transform.parent = barricade.transform;
		Renderer look = planks.AddComponent<MeshRenderer>();
		Collider wall = planks.AddComponent<BoxCollider>();
		BarricadeTrigger trigger = barricade.AddComponent<BarricadeTrigger>();
		World.Set(trigger, "triggerTypes", new[] { Entity.Type.PLAYER });
		// The barricade holds for 1 s after the player enters.
		World.Set(trigger, "blockDuration", 1f);
		World.Set(trigger, "barricade", planks.transform);
		World.Set(trigger, "brokenBarricade", new GameObject("Broken"));
		World.Set(trigger, "barricadeParticles", barricade.AddComponent<ParticleSystem>());
		World.Set(trigger, "barricadeBreakParticles", planks.AddComponent<ParticleSystem>());
		barricade.SetActive(true);
		Health player = Character("Player", Entity.Type.PLAYER);
		Collider barrel = player.gameObject.AddComponent<BoxCollider>();
		player.gameObject.SetActive(true);

		// Done twice to show that a broken barricade works again once the trigger is re-enabled
		// and the barrel leaves.
		for (int i = 0; i < 2; i++)
		{
			barricade.SendMessage("OnTriggerEnter", barrel);
			// Still standing at 0.5 s and broken by 1.2 s, with collider, renderer and trigger
			// off; OnTriggerExit puts the collider and renderer back.
			Host.Run(0.5f);
			Assert.True(wall.enabled && look.enabled);
			Host.Run(0.7f);
			Assert.False(wall.enabled || look.enabled || trigger.enabled);
			trigger.enabled = true;
			barricade.SendMessage("OnTriggerExit", barrel);
			Assert.True(wall.enabled && look.enabled);
		}
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ADeadPlayerPaysTheDeathPenaltyAndComesBackAtTheLastCheckpointReached()
	{
		World.Clear();
		Init.BuildLayout();
		new GameObject("RespawnMessage").AddComponent<RespawnMessage>().tag = "RespawnMessage";
		Score score = NewScore();
		Health orc = Character("Orc", Entity.Type.ORC);
		orc.gameObject.SetActive(true);
		// The orc kill adds 125 to the score before the death.
		orc.Damage(DamageType.PROJECTILE, Entity.Type.PLAYER, 200f);

		// A still first segment leading into an unpainted one.
		Water(0f, Still)[1].ConnectTo(FightTests.Segment(100f)[0], false);
		PlayerBarrel barrel = Barrel(Vector3.zero);
		GameObject player = barrel.gameObject;
		Health health = player.GetComponent<Health>();
		TSMRowState controls = player.GetComponent<TSMRowState>();
		Host.Step();

		// The river carries the barrel past a checkpoint and on.
		GameObject checkpoint = new GameObject("Checkpoint");
		checkpoint.tag = "Checkpoint";
		checkpoint.transform.position = new Vector3(0f, 0f, 40f);
		checkpoint.transform.rotation = Quaternion.Euler(0f, 30f, 0f);
		BoxCollider gate = checkpoint.AddComponent<BoxCollider>();
		// The checkpoint is reached by sending its trigger by hand, and the barrel is then moved
		// past it.
		player.SendMessage("OnTriggerEnter", gate);
		player.transform.position = new Vector3(5f, 0f, 80f);
		Host.Run(3.5f);

		// A rock taken at speed.
		GameObject rock = new GameObject("Rock");
		rock.layer = LayerMask.NameToLayer("Surface");
		Collision collision = new Collision();
		collision.collider = rock.AddComponent<BoxCollider>();
		// A relative velocity of 150 into a Surface-layer rock is a fatal hit. The body's velocity
		// is set only while the message is handled and is then zeroed.
		collision.relativeVelocity = new Vector3(0f, 0f, -150f);
		collision.contacts = new ContactPoint[] { new ContactPoint() };
		barrel.rigidBody.velocity = new Vector3(0f, 0f, 10f);
		player.SendMessage("OnCollisionEnter", collision);
		barrel.rigidBody.velocity = Vector3.zero;

		Assert.False(health.alive);
		// The death penalty is 12, leaving 125 - 12 = 113, and the controls are off while the
		// player is dead.
		Assert.Equal(12, (int)Score.lastDeathPenalty);
		Assert.Equal(113, (int)score.score);
		Assert.False(controls.enabled);

		// Stopped by the rock, it reads as stuck, and is put back when the respawn time is over.
		Host.Run(3.2f);
		// After 3.2 s the player is alive with 100 health and the controls are back. The barrel
		// sits at the checkpoint's position with its 30-degree turn.
		Assert.True(health.alive);
		Assert.Equal(100f, health.health);
		Assert.True(controls.enabled);
		Assert.InRange(Vector3.Distance(new Vector3(0f, 0f, 40f), player.transform.position), 0f, 0.05f);
		Assert.Equal(Quaternion.Euler(0f, 30f, 0f), player.transform.rotation);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AHealthPickupHealsByItsValueOverTheRegenerationTime()
	{
		World.Clear();
		int pickupLayer = LayerMask.NameToLayer("Pickup");
		Health health = Character("Player", Entity.Type.PLAYER);
		PickupCollector collector = health.gameObject.AddComponent<PickupCollector>();
		// The mask has only the Pickup layer's bit.
		World.Set(collector, "pickupLayerMask", (LayerMask)(1 << pickupLayer));
		World.Set(collector, "health", health);
		World.Set(collector, "regenTime", 1f);
		health.gameObject.SetActive(true);
		// Down to 50 before the pickup.
		health.Damage(DamageType.COLLISION, Entity.Type.NONE, 50f);

		GameObject pickupObject = new GameObject("Pickup");
		pickupObject.layer = pickupLayer;
		pickupObject.SetActive(false);
		Collider area = pickupObject.AddComponent<SphereCollider>();
		Pickup pickup = pickupObject.AddComponent<Pickup>();
		GameObject gfx = new GameObject("Gfx");
		gfx.transform.parent = pickupObject.transform;
		pickup.pickupValue = 30f;
		World.Set(pickup, "gfxTransform", gfx.transform);
		World.Set(pickup, "fadeableRenderer", gfx.AddComponent<MeshRenderer>());
		World.Set(pickup, "pickupFX", gfx.AddComponent<ParticleSystem>());
		World.Set(pickup, "effectForPickup", new GameObject("Sparkle"));
		pickupObject.SetActive(true);
		Host.Step();

		// Entering the pickup's area marks it picked up at once.
		health.gameObject.SendMessage("OnTriggerEnter", area);
		Assert.True(pickup.pickedUp);
		// At 30 frames per second for 1.2 s, the pickup's 30 over its 1 s regeneration brings 50
		// to about 80. The pickup object is destroyed, which a Unity object's == null reports.
		Host.FrameTime = 1f / 30f;
		Host.Run(1.2f);

		Assert.InRange(health.health, 79f, 81f);
		Assert.True(pickupObject == null);
		Assert.Empty(Host.Errors);
	}
}
