using System;
using System.Collections.Generic;
using System.Reflection;
using EngineHost;
using UnityEngine;
using Xunit;

// The ride's combat and survival through Health, its hit modifiers, the trackers and Score. Physics finds nothing in the
// stand-in, so the test hands over what it would report: the arrow's linecast hit, a collision, a trigger entered.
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
		World.Set(health, "modifiers", modifiers);
		return health;
	}

	private static Score NewScore()
	{
		GoalManager.currentGoals = new List<MissionGoal<MissionType>>();
		Score score = World.Add<Score>();
		Host.Step();
		return score;
	}

	// What the arrow's linecast would report: a hit on that collider.
	private static void Shoot(Collider target, float damage)
	{
		Arrow arrow = World.Add<Arrow>();
		arrow.ownerType = Entity.Type.PLAYER;
		arrow.damage = damage;
		RaycastHit hit = new RaycastHit();
		hit.collider = target;
		hit.point = target.transform.position;
		hit.normal = -Vector3.forward;
		typeof(Arrow).GetMethod("HandleImpact", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(arrow, new object[] { hit });
	}

	[Fact]
	public void ArrowsKillAnArmouredOrcOnlyOnceItsHealthIsGoneAndTheKillScores()
	{
		World.Clear();
		Score score = NewScore();
		GameObject armourObject = new GameObject("Armour");
		FixedHitModifier armour = armourObject.AddComponent<FixedHitModifier>();
		World.Set(armour, "damageMultiplier", 0.5f);
		Health orc = Character("Orc", Entity.Type.ORC, armour);
		Collider body = orc.gameObject.AddComponent<BoxCollider>();
		orc.gameObject.SetActive(true);

		Shoot(body, 150f);
		Assert.True(orc.alive);
		Assert.Equal(25f, orc.health);
		Assert.Equal(0, (int)score.score);

		Shoot(body, 150f);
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

		player.Damage(DamageType.PROJECTILE, Entity.Type.ORC, 40f);
		Assert.Equal(60f, player.health);

		cover.Activate();
		player.Damage(DamageType.PROJECTILE, Entity.Type.ORC, 40f);
		Assert.Equal(60f, player.health);
		Assert.Equal(1, hits);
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
		orc.Damage(DamageType.PROJECTILE, Entity.Type.PLAYER, 200f);

		Health health = Character("Player", Entity.Type.PLAYER);
		GameObject player = health.gameObject;
		player.tag = "Player";
		Rigidbody body = player.AddComponent<Rigidbody>();
		player.AddComponent<ReachedCheckpointTracker>();
		PlayerBarrel barrel = player.AddComponent<PlayerBarrel>();
		TSMStateMachine controls = player.AddComponent<TSMStateMachine>();
		World.Set(barrel, "health", health);
		World.Set(barrel, "controls", controls);
		World.Set(barrel, "respawnWhenStuck", false);
		World.Set(barrel, "barrelImpactEffect", new GameObject("Splinters"));
		player.SetActive(true);
		Host.Step();

		// The river carries the barrel past a checkpoint and on.
		GameObject checkpoint = new GameObject("Checkpoint");
		checkpoint.tag = "Checkpoint";
		checkpoint.transform.position = new Vector3(0f, 0f, 40f);
		checkpoint.transform.rotation = Quaternion.Euler(0f, 30f, 0f);
		BoxCollider gate = checkpoint.AddComponent<BoxCollider>();
		player.SendMessage("OnTriggerEnter", gate);
		player.transform.position = new Vector3(5f, 0f, 80f);
		Host.Run(3.5f);

		// A rock taken at speed.
		GameObject rock = new GameObject("Rock");
		rock.layer = LayerMask.NameToLayer("Surface");
		Collision collision = new Collision();
		collision.collider = rock.AddComponent<BoxCollider>();
		collision.relativeVelocity = new Vector3(0f, 0f, -150f);
		collision.contacts = new ContactPoint[] { new ContactPoint() };
		body.velocity = new Vector3(0f, 0f, 10f);
		player.SendMessage("OnCollisionEnter", collision);

		Assert.False(health.alive);
		Assert.Equal(12, (int)Score.lastDeathPenalty);
		Assert.Equal(113, (int)score.score);
		Assert.False(controls.enabled);

		// Once dead it drifts no more, reads as stuck, and is put back when the respawn time is over.
		Host.Run(3.2f);
		Assert.True(health.alive);
		Assert.Equal(100f, health.health);
		Assert.True(controls.enabled);
		Assert.Equal(new Vector3(0f, 0f, 40f), player.transform.position);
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
		World.Set(collector, "pickupLayerMask", (LayerMask)(1 << pickupLayer));
		World.Set(collector, "health", health);
		World.Set(collector, "regenTime", 1f);
		health.gameObject.SetActive(true);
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

		health.gameObject.SendMessage("OnTriggerEnter", area);
		Assert.True(pickup.pickedUp);
		Host.Run(1.2f);

		Assert.InRange(health.health, 79f, 81f);
		Assert.True(pickupObject == null);
		Assert.Empty(Host.Errors);
	}
}
