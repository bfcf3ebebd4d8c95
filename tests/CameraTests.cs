/*
 * Each test clears the world, builds a camera rig from directors, layers and behaviours, and
 * advances frames through Host. It then calls the controller's UpdateCamera itself before reading
 * the camera, because the assertions run between frames. A camera is a CameraController whose
 * behaviour is a layer or a layer manager, and directors change behaviour weights in a layer when
 * game events, player state or cutscenes call for it. Static, MainCamera and Updated build and
 * read that rig, and Player sets up a combat-state monitor whose aim state the first test toggles.
 * Every test ends by asserting that Host recorded no errors.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using EngineHost;
using UnityEngine;
using Xunit;

// The camera through its directors: layers cross-fading the behaviours, a controller putting the result on the camera.
public class CameraTests
{
	/// <summary>
	/// Each call adds a new object holding a fixed pose at that position with identity rotation, so
	/// two views in one test never share state.
	/// </summary>
	private static StaticCameraBehaviour Static(Vector3 position)
	{
		StaticCameraBehaviour behaviour = World.Add<StaticCameraBehaviour>();
		World.Set(behaviour, "position", position);
		World.Set(behaviour, "rotation", Quaternion.identity);
		return behaviour;
	}

	private static Camera MainCamera(CameraBehaviour behaviour)
	{
		// The controller's behaviour is set before the Camera is added to the same object, which
		// is named Main Camera; the returned Camera is how a test reaches the controller again.
		CameraController controller = World.Add<CameraController>("Main Camera");
		World.Set(controller, "behaviour", behaviour);
		return controller.gameObject.AddComponent<Camera>();
	}

	private static Camera Updated(Camera camera)
	{
		// Frames run by Host are not relied on to leave the camera updated, so every read goes
		// through this; it returns the same camera so an assertion can chain on it.
		camera.GetComponent<CameraController>().UpdateCamera();
		return camera;
	}

	// The player as the scene holds it: a river object whose state monitor watches its combat state.
	private static State Player()
	{
		GameObject player = new GameObject("Player");
		player.tag = "Player";
		Rigidbody body = player.AddComponent<Rigidbody>();
		player.AddComponent<RiverObject>();
		RigidbodyConfigurator configurator = player.AddComponent<RigidbodyConfigurator>();
		// Both configurations name the same body, one under NAVIGATION and one under COMBAT.
		World.Set(configurator, "_configurations", new[] { new RigidbodyConfigurator.Configuration("NAVIGATION", body), new RigidbodyConfigurator.Configuration("COMBAT", body) });
		State aim = player.AddComponent<TSMState>();
		PlayerStateMonitor monitor = player.AddComponent<PlayerStateMonitor>();
		// The monitor's watched-set type is not public, so it is built by reflection. Its one
		// entry maps COMBAT to the aim state, and the aim state is returned so a test can activate
		// it to put the player in combat.
		Type setType = typeof(PlayerStateMonitor).GetNestedType("StateMonitor", BindingFlags.NonPublic);
		object combat = Activator.CreateInstance(setType);
		World.Set(combat, "playerState", PlayerStateMonitor.PlayerState.COMBAT);
		World.Set(combat, "implementorStates", new State[] { aim });
		Array sets = Array.CreateInstance(setType, 1);
		sets.SetValue(combat, 0);
		World.Set(monitor, "setsToWatch", sets);
		World.Set(monitor, "rigidbodyConfigurator", configurator);
		World.Set(monitor, "orcCollider", player.AddComponent<BoxCollider>());
		return aim;
	}

	[Fact]
	public void GameplayDirectorAimsWhileThePlayerIsInCombatAndFollowsTheRiverAgainAfter()
	{
		World.Clear();
		State aim = Player();
		CameraLayer layer = World.Add<CameraLayer>();
		GameplayDirector director = World.Add<GameplayDirector>();
		World.Set(director, "cameraLayer", layer);
		FollowRiverBehaviour follow = World.Add<FollowRiverBehaviour>();
		World.Set(follow, "offset", new Vector3(3f, 5f, -10f));
		World.Set(director, "navigationBehaviour", follow);
		World.Set(director, "shootingBehaviour", World.Add<AimingBehaviour>());
		Camera camera = MainCamera(layer);

		// The player faces +z: an offset to the right is on +x.
		Host.Run(0.7f);
		// After 0.7 s of navigation the follow behaviour holds the view: field of view 75, and x
		// equal to the offset's 3.
		Assert.Equal(75f, Updated(camera).fieldOfView, 3);
		Assert.Equal(3f, camera.transform.position.x, 3);
		// Activating the aim state puts the monitored player in COMBAT, and 0.4 s later the aiming
		// view's 45 has fully replaced 75. Deactivating it brings 75 back within 0.7 s.
		aim.Activate();
		Host.Run(0.4f);
		Assert.Equal(45f, Updated(camera).fieldOfView, 3);
		aim.Deactivate();
		Host.Run(0.7f);
		Assert.Equal(75f, Updated(camera).fieldOfView, 3);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheEndOfTheRideCrossFadesTheCameraToTheFinishViewOverItsBlendTime()
	{
		World.Clear();
		CameraLayer layer = World.Add<CameraLayer>();
		// The layer starts fully on a view at the origin, so the first read is x = 0 before any
		// event.
		layer[Static(Vector3.zero)].weight = 1f;
		GameFinishedDirector director = World.Add<GameFinishedDirector>();
		World.Set(director, "cameraLayer", layer);
		World.Set(director, "behaviour", Static(new Vector3(10f, 0f, 0f)));
		Camera camera = MainCamera(layer);
		// One frame lets the new components start before the first read.
		Host.Step();
		Assert.Equal(0f, Updated(camera).transform.position.x, 3);

		// With the finish view at x = 10, a weight near 0.5 after 0.7 s gives x near 5. By 1.5 s
		// the blend is done and x is 10.
		GameEvents.Invoke(new GameFinishedEvent());
		Host.Run(0.7f);
		Assert.InRange(Updated(camera).transform.position.x, 4.5f, 5.5f);
		Host.Run(0.8f);
		Assert.Equal(10f, Updated(camera).transform.position.x, 3);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ATriggeredCutscenesViewBlendsInOnTheTriggerAndOutWhenTheCutsceneEnds()
	{
		World.Clear();
		CameraLayer layer = World.Add<CameraLayer>();
		StaticCameraBehaviour view = Static(new Vector3(0f, 5f, 0f));
		LegolasDirector director = World.Add<LegolasDirector>();
		World.Set(director, "cameraLayer", layer);
		World.Set(director, "behaviours", new List<EventDirector.EventBehaviour> { new EventDirector.EventBehaviour { eventId = "jump", behaviour = view } });
		TriggerLegolasAnim trigger = World.Add<TriggerLegolasAnim>();
		trigger.animationComponent = trigger.gameObject.AddComponent<Animation>();
		trigger.legolasAnimationClip = "jump";
		// A mask of 1 is bit 0, the layer a new object gets, so the collider sent below passes the
		// layer check.
		trigger.triggerLayers = 1;
		LegolasIntroCutscene cutscene = World.Add<LegolasIntroCutscene>();
		// The cutscene uses the trigger's Animation for both of its animation fields. Its
		// identifier matches the trigger's clip and the director's event id.
		cutscene.animationComponent = cutscene.cameraPanAnimationComponent = trigger.animationComponent;
		cutscene.identifier = "jump";
		Host.Step();

		trigger.SendMessage("OnTriggerEnter", World.Add<BoxCollider>("Player"));
		Host.Run(0.5f);
		// Half a second after the trigger the view is fully in.
		Assert.Equal(1f, layer[view].weight);
		// The cutscene ends 4.5 s after the trigger; the view takes its 0.4 s to go.
		Host.Run(4.2f);
		// At 4.7 s the cutscene has been over for 0.2 s, half of the 0.4 s fade, so the weight is
		// near 0.5; at 5.0 s the fade is done and the weight is 0.
		Assert.InRange(layer[view].weight, 0.3f, 0.7f);
		Host.Run(0.3f);
		Assert.Equal(0f, layer[view].weight);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheCutsceneViewHoldsTheCameraWhileTheIntroCutsceneScreenIsActive()
	{
		World.Clear();
		GameObject singletons = new GameObject("Singletons");
		singletons.tag = "Singletons";
		InterfaceManager interfaceManager = singletons.AddComponent<InterfaceManager>();
		singletons.AddComponent<DependencyManager>();
		GameObject introObject = new GameObject("IntroCutscene");
		introObject.transform.parent = singletons.transform;
		Animation animation = introObject.AddComponent<Animation>();
		animation.AddClip(new AnimationClip { length = 1f }, "pan");
		IntroCutscene intro = introObject.AddComponent<IntroCutscene>();
		World.Set(intro, "introAnimationComponent", animation);
		World.Set(intro, "panName", "pan");
		InterfaceScreen ride = new GameObject("Ride").AddComponent<InterfaceScreen>();
		interfaceManager.firstScreen = intro;
		// The intro is the first screen, and its Next event moves the interface to the ride
		// screen.
		interfaceManager.transitions.Add(new InterfaceManager.Transition { from = intro, eventName = "Next", to = ride });

		// The cutscene layer goes over the gameplay layer.
		CameraLayerManager layers = World.Add<CameraLayerManager>();
		CameraLayer cutsceneLayer = World.Add<CameraLayer>();
		CameraLayer gameplayLayer = World.Add<CameraLayer>();
		// Both layers are blended in with zero times, which sets their order at once.
		layers.Blend(cutsceneLayer, 0f, 0f);
		layers.Blend(gameplayLayer, 0f, 0f);
		gameplayLayer[Static(Vector3.zero)].weight = 1f;
		GameObject directorObject = new GameObject("Cutscene director");
		// The director stays inactive until its layer and event views are set, then is activated
		// so it starts with them in place.
		directorObject.SetActive(false);
		CutscenePhaseDirector director = directorObject.AddComponent<CutscenePhaseDirector>();
		World.Set(director, "cameraLayer", cutsceneLayer);
		EventDirector.EventBehaviour introView = new EventDirector.EventBehaviour { eventId = "IntroCutscene", behaviour = Static(new Vector3(0f, 20f, 0f)) };
		EventDirector.EventBehaviour outroView = new EventDirector.EventBehaviour { eventId = "OutroCutscene", behaviour = Static(new Vector3(0f, 0f, 30f)) };
		World.Set(director, "behaviours", new List<EventDirector.EventBehaviour> { introView, outroView });
		directorObject.SetActive(true);
		Camera camera = MainCamera(layers);

		// At 0.6 s the 1 s pan is still running, and the cutscene layer's intro view holds the
		// camera at (0, 20, 0). By 1.6 s the pan has ended, the ride screen is enabled and the
		// gameplay view at the origin shows through.
		Host.Run(0.6f);
		Assert.Equal(new Vector3(0f, 20f, 0f), Updated(camera).transform.position);
		Host.Run(1f);
		Assert.Equal(Vector3.zero, Updated(camera).transform.position);
		Assert.True(ride.enabled);
		Assert.Empty(Host.Errors);
	}
}
