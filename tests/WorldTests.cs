/*
 * Covers the world components around the player: bus stops with parking timers and passenger
 * swaps, vehicle textures and doors, and waypoint traffic cars. It also covers foot-path and
 * vehicle traffic recycling, map markers, tutorial hints, ad setup and a level handler. Path, Bus,
 * BusColliders, Stop, Passenger, TrafficCar and Walker build the objects. Stay drives trigger
 * stays by stepping one frame and then sending OnTriggerStay for each collider. Random.InitState
 * fixes the random picks where a test depends on them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class WorldTests : SceneTest {

	/// <summary>
	/// Waypoints are child objects placed at the given points, in order.
	/// </summary>
	static SWS.PathManager Path(string name, Transform parent, params Vector3[] points) {
		SWS.PathManager path = Make(name, parent).AddComponent<SWS.PathManager>();
		path.waypoints = points.Select(point => {
			Transform waypoint = Make("Waypoint", path.transform).transform;
			waypoint.position = point;
			return waypoint;
		}).ToArray();
		return path;
	}

	static VehicleController Bus() {
		GameObject bus = Make("Bus");
		bus.AddComponent<Rigidbody>();
		VehicleController vehicle = bus.AddComponent<VehicleController>();
		vehicle.vehicleBodyMtr = new Material();
		// Three body textures, one per vehicle index.
		vehicle.vehicleBodyTxtr = new[] { new Texture(), new Texture(), new Texture() };
		vehicle.vehicleEneterencePaths = Make("Seats", bus.transform).transform;
		return vehicle;
	}

	/// <summary>
	/// Four parts tagged Vehicle under one child, which together form the bus's trigger body.
	/// </summary>
	static Collider[] BusColliders(VehicleController bus) {
		GameObject body = Make("Colliders", bus.transform);
		return Enumerable.Range(0, 4).Select(i => {
			GameObject part = Make("Part " + i, body.transform);
			part.tag = "Vehicle";
			return (Collider)part.AddComponent<BoxCollider>();
		}).ToArray();
	}

	/// <summary>
	/// Two box colliders used as triggers, three marker children, an inactive next stop and a 2 s
	/// stay requirement. The passenger lists start empty.
	/// </summary>
	static ParkingController Stop() {
		ParkingController stop = Make("Stop").AddComponent<ParkingController>();
		stop.gameObject.AddComponent<BoxCollider>();
		stop.gameObject.AddComponent<BoxCollider>();
		for (int i = 0; i < 3; i++) {
			Make("Marker " + i, stop.transform);
		}
		stop.nextParkingLot = Make("NextStop", null, false);
		stop.timeRequiredForParkingStay = 2f;
		stop.passengersUp = new GameObject[0];
		stop.passengersDown = new GameObject[0];
		return stop;
	}

	static SWS.splineMove Passenger(string name, Vector3 position, UnityEngine.Events.UnityAction arrived) {
		GameObject passenger = Make(name);
		passenger.transform.position = position;
		passenger.AddComponent<Animator>();
		passenger.AddComponent<CapsuleCollider>();
		SWS.splineMove walker = passenger.AddComponent<SWS.splineMove>();
		// The stop counts a passenger when that passenger's walk ends.
		walker.movementEndEvent.AddListener(arrived);
		return walker;
	}

	/// <summary>
	/// Each round steps one frame of the given length before sending the stay messages.
	/// </summary>
	static void Stay(Component target, int rounds, float seconds, params Collider[] colliders) {
		for (int round = 0; round < rounds; round++) {
			Frames(1, seconds);
			foreach (Collider part in colliders) {
				target.gameObject.SendMessage("OnTriggerStay", part);
			}
		}
	}

	[Fact]
	public void BusStopCompletesParkingThenSwapsPassengers() {
		Random.InitState(7);
		VehicleController bus = Bus();
		Path("Seat 0", bus.vehicleEneterencePaths, new Vector3(0f, 0f, 0f), new Vector3(1f, 0f, 0f));
		Path("Seat 1", bus.vehicleEneterencePaths, new Vector3(0f, 0f, 0f), new Vector3(2f, 0f, 0f));
		Collider[] colliders = BusColliders(bus);
		ParkingController stop = Stop();
		SWS.splineMove[] boarders = { Passenger("Boarder 0", new Vector3(-3f, 0f, 0f), stop.IncreaseUpCounter), Passenger("Boarder 1", new Vector3(-4f, 0f, 0f), stop.IncreaseUpCounter) };
		SWS.splineMove alighter = Passenger("Alighter", new Vector3(1f, 0f, 0f), stop.IncreaseDownCounter);
		stop.passengersUp = boarders.Select(b => b.gameObject).ToArray();
		stop.passengersDown = new[] { alighter.gameObject };
		Frames(1);
		// Taken after the first frame, so the vehicle has already set up its path.
		alighter.pathContainer = bus.getInSideTheVehiclePath();

		foreach (Collider part in colliders) {
			// All four parts must enter; after that, marker 2 is hidden.
			stop.gameObject.SendMessage("OnTriggerEnter", part);
		}
		Assert.False(stop.transform.GetChild(2).gameObject.activeSelf);
		// 19 rounds of 0.1 s stay under 2 s, so parking is not complete. Two more rounds reach 2.1
		// s and complete it, once.
		Stay(stop, 19, 0.1f, colliders);
		Assert.Equal(0, Count("Parking Completed"));
		Stay(stop, 2, 0.1f, colliders);
		Assert.Equal(1, Count("Parking Completed"));
		// Completion removes both colliders, hides every marker and makes the bus kinematic.
		Assert.Empty(stop.GetComponents<BoxCollider>());
		Assert.All(stop.transform.Cast<Transform>(), child => Assert.False(child.gameObject.activeSelf));
		Assert.True(bus.GetComponent<Rigidbody>().isKinematic);

		// This gives passengers eight seconds. The boarders take different seat paths and end at
		// their last waypoint, boarder 0 parented to a bus part, and the alighter ends at the
		// origin. Then the stop closes and the next one opens.
		Frames(80);
		Assert.NotSame(boarders[0].pathContainer, boarders[1].pathContainer);
		Assert.All(boarders, b => Assert.Equal(b.pathContainer.waypoints[1].position, b.transform.position));
		Assert.Contains(boarders[0].transform.parent, colliders.Select(part => part.transform));
		Assert.Equal(Vector3.zero, alighter.transform.position);
		Assert.False(stop.gameObject.activeSelf);
		Assert.True(stop.nextParkingLot.activeSelf);
	}

	[Fact]
	public void BusLeavingEarlyStopsTheTimerAndAnEmptyStopOpensTheNextAtOnce() {
		VehicleController bus = Bus();
		Collider[] colliders = BusColliders(bus);
		ParkingController stop = Stop();
		Frames(1);
		foreach (Collider part in colliders) {
			stop.gameObject.SendMessage("OnTriggerEnter", part);
		}
		Stay(stop, 2, 0.1f, colliders);
		// One part leaving resets the stay timer, so 2.5 s more with three parts does not
		// complete, and the colliders remain.
		stop.gameObject.SendMessage("OnTriggerExit", colliders[0]);
		Stay(stop, 25, 0.1f, colliders);
		Assert.Equal(0, Count("Parking Completed"));
		Assert.Equal(2, stop.GetComponents<BoxCollider>().Length);

		// Back with all four parts, 2.1 s completes parking. With no passengers the next stop
		// opens at once, and the bus is not kinematic.
		stop.gameObject.SendMessage("OnTriggerEnter", colliders[0]);
		Stay(stop, 21, 0.1f, colliders);
		Assert.Equal(1, Count("Parking Completed"));
		Assert.False(stop.gameObject.activeSelf);
		Assert.True(stop.nextParkingLot.activeSelf);
		Assert.False(bus.GetComponent<Rigidbody>().isKinematic);
	}

	[Fact]
	public void VehicleBodyAndDoorsFollowTheChosenVehicle() {
		// Vehicle 2 puts texture 2 on the body material.
		GameContants.currentVehicle = 2;
		VehicleController bus = Bus();
		bus.doorOpenCloseAnimatior = Enumerable.Range(0, 4).Select(i => new RuntimeAnimatorController()).ToArray();
		bus.doors = Enumerable.Range(0, 4).Select(i => Make("Door " + i, bus.transform)).ToArray();
		bus.doors.ToList().ForEach(door => door.AddComponent<Animator>().enabled = false);
		Frames(1);
		Assert.Same(bus.vehicleBodyTxtr[2], bus.vehicleBodyMtr.mainTexture);
		// Gives the index of each door's controller in doorOpenCloseAnimatior, or -1 where the
		// animator is off.
		System.Func<int[]> controllers = () => bus.doors.Select(d => d.GetComponent<Animator>()).Select(a => a.enabled ? System.Array.IndexOf(bus.doorOpenCloseAnimatior, a.runtimeAnimatorController) : -1).ToArray();

		// Opening gives doors 0–1 controller 0 and doors 2–3 controller 1. Closing gives them 2
		// and 3.
		bus.OpenDoors();
		Assert.Equal(new[] { 0, 0, 1, 1 }, controllers());
		bus.CloseDoors();
		Assert.Equal(new[] { 2, 2, 3, 3 }, controllers());
	}

	static VehicleWithSWS TrafficCar() {
		GameObject car = Make("Car");
		SWS.splineMove move = car.AddComponent<SWS.splineMove>();
		// Road waypoints sit at z = 0, 10 and 100, and the car starts at waypoint 1.
		move.pathContainer = Path("Road", null, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 10f), new Vector3(0f, 0f, 100f));
		move.startPoint = 1;
		move.onStart = true;
		VehicleWithSWS traffic = car.AddComponent<VehicleWithSWS>();
		traffic.wheels = Enumerable.Range(0, 2).Select(i => Make("Wheel " + i, car.transform).transform).ToArray();
		traffic.wheels.ToList().ForEach(wheel => wheel.gameObject.AddComponent<Animator>());
		return traffic;
	}

	[Fact]
	public void TrafficCarStopsForThePlayerAndGoesAgainLater() {
		VehicleWithSWS car = TrafficCar();
		Frames(1);
		// The first frame puts the car at z = 10; the second moves it 1.5 further, to 11.5.
		Assert.Equal(10f, car.transform.position.z);
		Frames(1);
		Assert.Equal(11.5f, car.transform.position.z, 3);

		Collider player = Contact("Player");
		car.gameObject.SendMessage("OnTriggerEnter", player);
		// 20 s of player contact keep the car still, with its wheel animators off.
		Stay(car, 200, 0.1f, player);
		Assert.Equal(11.5f, car.transform.position.z, 3);
		Assert.All(car.wheels, wheel => Assert.False(wheel.GetComponent<Animator>().enabled));
		car.gameObject.SendMessage("OnTriggerExit", player);
		// After the player leaves, the car stays still for 4.9 s. It moves on, with wheels on,
		// within the next 10.2 s.
		Frames(49);
		Assert.Equal(11.5f, car.transform.position.z, 3);
		Frames(102);
		Assert.True(car.transform.position.z > 12f);
		Assert.All(car.wheels, wheel => Assert.True(wheel.GetComponent<Animator>().enabled));
	}

	[Fact]
	public void TrafficCarHeldByTrafficReturnsToItsStartWaypoint() {
		VehicleWithSWS car = TrafficCar();
		// Three frames bring the car to z = 13.
		Frames(3);
		Collider other = Contact("VehicleTraffic");
		car.gameObject.SendMessage("OnTriggerEnter", other);
		// Held by traffic for 4.5 s, it stays at 13. At 5 s it jumps back to its start waypoint at
		// z = 10 with wheels on, and it resumes to 11.5 on the next frame.
		Stay(car, 9, 0.5f, other);
		Assert.Equal(13f, car.transform.position.z, 3);
		Stay(car, 1, 0.5f, other);
		Assert.Equal(10f, car.transform.position.z, 3);
		Assert.All(car.wheels, wheel => Assert.True(wheel.GetComponent<Animator>().enabled));
		Frames(1);
		Assert.Equal(11.5f, car.transform.position.z, 3);
	}

	/// <summary>
	/// A walker with a NavMeshAgent and a child named Target.
	/// </summary>
	static GameObject Walker(string name, Transform parent, Vector3 position) {
		GameObject walker = Make(name, parent);
		walker.transform.position = position;
		walker.AddComponent<NavMeshAgent>();
		Make("Target", walker.transform);
		return walker;
	}

	[Fact]
	public void FootPathTrafficFarFromThePlayerMovesNearItAndAllDrift() {
		Random.InitState(3);
		// No prefs are set, so players[0], at level 0's start (0, 0, 5), is the reference point.
		GameplayController gpc = Gameplay();
		MyTrafficController traffic = Make("FootPath").AddComponent<MyTrafficController>();
		GameObject near = Walker("Near", traffic.transform, new Vector3(3f, 0f, 5f));
		GameObject far = Walker("Far", traffic.transform, new Vector3(100f, 0f, 5f));
		Frames(1);
		gpc.DisableLevelObjectiveScreen();
		// Both walkers drift +0.05 in x per 0.1 s frame while time runs: the far one goes from 100
		// to 100.2 in 4 frames, the near one from 3 to 3.25 in 5.
		Frames(4);
		Assert.Equal(100.2f, far.transform.position.x, 3);
		Frames(1);
		// The next frame moves the far walker to 14.1–20 units horizontally from the player, at y
		// = -100, still active with its agent on.
		Vector3 offset = far.transform.position - gpc.SelectedPlayer.transform.position;
		Assert.InRange(Vector3.Distance(new Vector3(offset.x, 0f, offset.z), Vector3.zero), 14.1f, 20f);
		Assert.Equal(-100f, far.transform.position.y, 0);
		Assert.True(far.activeSelf);
		Assert.True(far.GetComponent<NavMeshAgent>().enabled);
		Assert.Equal(3.25f, near.transform.position.x, 3);
	}

	[Fact]
	public void VehicleTrafficIsRecycledEveryDelay() {
		MyVehicleTrafficController traffic = Make("Traffic").AddComponent<MyVehicleTrafficController>();
		// Distances are measured from this player transform, and recycling runs every
		// DelayForFootPathTraffic seconds.
		traffic.currentVehicle = Make("Player").transform;
		traffic.DelayForFootPathTraffic = 1f;
		GameObject car = Walker("Car", traffic.transform, new Vector3(0f, 0f, 300f));
		Frames(1);
		// After the first frame, the car is placed 100–110 units from the player.
		Assert.InRange(Vector3.Distance(car.transform.position, traffic.currentVehicle.position), 100f, 110f);
		Frames(2);
		// The car is moved back by hand mid-cycle. It only drifts to 300.2 over 4 frames, then is
		// recycled near the player by the 1.4 s mark.
		car.transform.position = new Vector3(0f, 0f, 300f);
		Frames(4);
		Assert.Equal(300.2f, car.transform.position.z, 3);
		Frames(7);
		Assert.True(car.transform.position.z < 30f);
	}

	[Fact]
	public void MarkerKeepsItsDistanceAndFollowsTheTarget() {
		GameObject player = Make("Player");
		player.tag = "Player";
		// The marker prefab sits under an inactive parent, so the prefab itself stays hidden.
		GameObject marker = Make("Marker", Make("Prefabs", null, false).transform);
		marker.AddComponent<MidPoint>();
		marker.AddComponent<SpriteRenderer>();
		GameObject target = Make("Target");
		target.transform.position = new Vector3(0f, 0f, 500f);
		SpriteRenderer targetSprite = target.AddComponent<SpriteRenderer>();
		MapPoint point = target.AddComponent<MapPoint>();
		// After two frames, an instance sits at the midpoint of the player (origin) and the target
		// (z = 500), at z = 250. The instance shows its sprite while the target's sprite is
		// hidden.
		point.MapPointMidPoint = marker;
		Frames(2);
		GameObject instance = point.MapPointMidPointInstance;
		Assert.Equal(new Vector3(0f, 0f, 250f), instance.transform.position);
		Assert.True(instance.GetComponent<SpriteRenderer>().enabled);
		Assert.False(targetSprite.enabled);

		// At 100 units from the target, the instance's sprite hides and the target's shows. The
		// instance also follows the target's active state.
		player.transform.position = new Vector3(0f, 0f, 400f);
		Frames(1);
		Assert.False(instance.GetComponent<SpriteRenderer>().enabled);
		Assert.True(targetSprite.enabled);
		target.SetActive(false);
		Assert.False(instance.activeSelf);
		target.SetActive(true);
		Assert.True(instance.activeSelf);
	}

	static GameObject Button(string name) {
		GameObject button = Make(name, null, false);
		button.AddComponent<Animator>().enabled = false;
		return button;
	}

	[Fact]
	public void TutorialHintsFollowEachOther() {
		levelDialougeHandler hints = Make("Hints").AddComponent<levelDialougeHandler>();
		hints.RaceDialouge = Make("RaceHint", null, false);
		hints.BrakeDialouge = Make("BrakeHint", null, false);
		hints.CamDialouge = Make("CamHint", null, false);
		hints.pauseDialouge = Make("PauseHint", null, false);
		hints.RaceButton = Button("Race");
		hints.BrakeButton = Button("Brake");
		hints.CamButton = Button("Cam");
		hints.pauseButton = Button("Pause");
		hints.reRestButton = Make("Reset", null, false);
		// Five seconds pass with no hint. At 5.5 s the race hint appears, its button animates and
		// time freezes.
		Frames(10, 0.5f);
		Assert.False(hints.RaceDialouge.activeSelf);
		Frames(1, 0.5f);
		Assert.True(hints.RaceDialouge.activeSelf);
		Assert.True(hints.RaceButton.GetComponent<Animator>().enabled);
		Assert.Equal(0f, Time.timeScale);

		// Hiding twice does no harm and resumes time. Each later hint appears within 5 s after the
		// previous one is hidden.
		hints.HideRaceDialuge();
		hints.HideRaceDialuge();
		Assert.False(hints.RaceDialouge.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Frames(10, 0.5f);
		Assert.True(hints.BrakeDialouge.activeSelf);
		hints.HideBrakeDialuge();
		Frames(10, 0.5f);
		Assert.True(hints.CamDialouge.activeSelf);
		hints.hideCam();
		Frames(10, 0.5f);
		Assert.True(hints.pauseDialouge.activeSelf);
		Assert.True(hints.pauseButton.activeSelf);
		// The brake hint logs its line once.
		Assert.Equal(1, Count("show brake dialuge"));

		// The end of the pause button's animation shows the reset button and stops its animator.
		hints.gameObject.SendMessage("FinishPauseButtonAnimation");
		Assert.True(hints.reRestButton.activeSelf);
		Assert.False(hints.pauseButton.GetComponent<Animator>().enabled);
	}

	[Fact]
	public void AdsSetUpEachNetworkOnceAndShowCallsReachThem() {
		Make("Ads").AddComponent<AdsInitializerMainScript>();
		Frames(1);
		// With a second instance, the first banner is destroyed once, the per-instance setup lines
		// appear twice, and Unity Ads initialises only once.
		Make("Ads again").AddComponent<AdsInitializerMainScript>();
		Frames(1);
		Assert.Equal(1, Count("AdMob banner YOUR_ADMOB_BANNER_UNIT_ID destroyed"));
		foreach (string line in new[] { "AdMob banner YOUR_ADMOB_BANNER_UNIT_ID shown at Top", "AdMob interstitial YOUR_ADMOB_INTERSTITIAL_UNIT_ID loaded", "Chartboost started", "Chartboost auto-cache True", "Chartboost mediation AdMob 1.0" }) {
			Assert.Equal(2, Count(line));
		}
		Assert.Equal(1, Count("Unity Ads initialised YOUR_UNITY_ADS_GAME_ID"));

		// Each static show call reaches its network once.
		AdsInitializerMainScript.showAdmobInter();
		AdsInitializerMainScript.showUnityAds();
		AdsInitializerMainScript.showChartBoostInterstitial();
		Assert.Equal(1, Count("AdMob interstitial YOUR_ADMOB_INTERSTITIAL_UNIT_ID shown"));
		Assert.Equal(1, Count("Unity Ads video shown"));
		Assert.Equal(1, Count("Chartboost interstitial shown at Default"));
	}

	[Fact]
	public void Level1HandlerSwitchesItsObjectOn() {
		Level1Handler handler = Make("Level1").AddComponent<Level1Handler>();
		handler.levelHandlerGameobject = Make("Handler", null, false);
		// One frame switches the handler's object on.
		Frames(1);
		Assert.True(handler.levelHandlerGameobject.activeSelf);
	}
}
