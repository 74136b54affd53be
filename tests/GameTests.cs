/*
 * Builds the game scene, drives the player by tilt, touches and button calls, places AI cars from
 * the pool, and runs fixed frame counts. It then checks speeds, lanes, spawning, recycling and the
 * road. Engine, input and game state are static and shared, which is why parallel runs are
 * switched off. The frame counts fit about 0.02 s per frame: 100 frames at 30 units a second give
 * the distance of roughly 60.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	static PlayerControllerCar Player()
	{
		return GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControllerCar>();
	}

	static void Touch(params Vector2[] at)
	{
		Input.touches = at.Select(p => new Touch { position = p }).ToArray();
	}

	/// <summary>
	/// Once the game is over, the pool spawns no traffic on its own, so tests can place cars by
	/// hand through Car.
	/// </summary>
	static AIPoolManager QuietGame(GameModes mode)
	{
		Scenes.GameScene(mode);
		GameManager.Instance.GameStatus = GameStateTypes.gameOver;
		Engine.Run(1);
		return GameObject.Find("AIPoolManager").GetComponent<AIPoolManager>();
	}

	/// <summary>
	/// A negative ahead value puts the car behind the player.
	/// </summary>
	static AIController Car(AIPoolManager pool, int prefab, float x, float ahead)
	{
		return pool.aiCar[prefab].Spawn(new Vector3(x, -1.1f, Player().transform.position.z + ahead));
	}

	/// <summary>
	/// Positions are in list order, oldest first.
	/// </summary>
	static float[] RoadZ(TrackManager track)
	{
		return track.ingameTracksObjsList.Select(section => section.transform.position.z).ToArray();
	}

	[Fact]
	public void PlayerDrivesAtItsSpeedAndSteersByTiltWithinItsLimits()
	{
		Scenes.GameScene(GameModes.oneWay);
		PlayerControllerCar car = Player();
		Quaternion wheel = car.wheelFLTrans.localRotation;
		Input.acceleration = new Vector3(0.5f, 0, 0);
		Engine.Run(100);
		Assert.Equal(1f, car.inputHorizontal);
		// x may pass xMax by at most one frame's sideways step.
		Assert.InRange(car.transform.position.x, car.xMax, car.xMax + car.xSpeed * Time.deltaTime + 0.001f);
		Assert.Equal(30f, car.rigidbody.velocity.z);
		Assert.Equal(car.xSpeed * car.tilt, car.transform.eulerAngles.y, 2);
		Assert.NotEqual(wheel, car.wheelFLTrans.localRotation);
		Assert.InRange(car.distanceTraveled, 58f, 62f);
	}

	[Fact]
	public void BottomQuarterTouchesBoostOnTheRightAndBrakeOnTheLeft()
	{
		Scenes.GameScene(GameModes.oneWay);
		PlayerControllerCar car = Player();
		// Bottom-quarter touches: x 600 gives 45, adding x 100 gives 15, and no touch gives 30. A
		// held brake then holds a boost press at 30.
		Touch(new Vector2(600, 50));
		Engine.Run(3);
		Assert.Equal(45f, car.rigidbody.velocity.z);
		Touch(new Vector2(600, 50), new Vector2(100, 50));
		Engine.Run(2);
		Assert.Equal(15f, car.rigidbody.velocity.z);
		Touch();
		Engine.Run(2);
		Assert.Equal(30f, car.rigidbody.velocity.z);
		car.breakButton(true);
		car.speedButton(true);
		Assert.Equal(30f, car.ySpeed);
		car.breakButton(false);
		car.speedButton(true);
		Assert.Equal(45f, car.ySpeed);
	}

	[Fact]
	public void ButtonControlsSteerByButtonsAndUseTheRightTwoBottomQuarters()
	{
		Scenes.GameScene(GameModes.oneWay);
		PlayerControllerCar car = Player();
		PlayerPrefs.SetInt(Constants.SELECTED_CONTROLS_KEY, 1);
		car.gameObject.SetActive(false);
		// After the setting changes, the car is turned off and on. After that, the tilt no longer
		// steers it and the left button holds x below 1.
		car.gameObject.SetActive(true);
		Input.acceleration = new Vector3(0.5f, 0, 0);
		car.AnalogInputHorizontalLeft(true);
		Engine.Run(10);
		Assert.True(car.transform.position.x < 1);
		// Two touches at x 700 and x 500 give 15, so the brake wins.
		float[] expected = { 45, 15, 15, 15, 30, 15 };
		Vector2[][] touches = { new[] { new Vector2(700, 50) }, new[] { new Vector2(500, 50) }, new[] { new Vector2(300, 50) },
			new[] { new Vector2(700, 200) }, new Vector2[0], new[] { new Vector2(700, 50), new Vector2(500, 50) } };
		for (int i = 0; i < touches.Length; i++)
		{
			Touch(touches[i]);
			Engine.Run(1);
			Assert.Equal(expected[i], car.ySpeed);
		}
	}

	[Fact]
	public void ATouchInTheStickAreaSteersTheCarAndTheStickIsDrawn()
	{
		Scenes.GameScene(GameModes.oneWay);
		GameManager.Instance.GameControl = GameControls.touch;
		PlayerControllerCar car = Player();
		// The stick rect has its centre at x 100 and a half-width of 80, so a touch at x 160 gives
		// (160 - 100) / 80 = 0.75.
		Touch(new Vector2(160, 210));
		Engine.Run(20);
		Assert.Equal(0.75f, car.inputHorizontal);
		Assert.True(car.transform.position.x > 2);
		Assert.Equal(new Rect(20, 190, 160, 160), GUI.drawn[0].rect);
		Touch(new Vector2(400, 300));
		Engine.Run(1);
		Assert.Equal(0f, car.inputHorizontal);
		// A TouchController alone in a new scene only has to get through one frame.
		Engine.Reset();
		new GameObject("TouchController").AddComponent<TouchController>();
		Engine.Run(1);
	}

	[Fact]
	public void TrafficSpawnsAheadInALaneAtMostOnceASecondUpToTheCap()
	{
		Scenes.GameScene(GameModes.oneWay);
		Random.seed = 4;
		List<AIController> seen = new List<AIController>();
		// Starting at -50 lets a spawn on frame 0 pass the check. Fifty frames make one second.
		int lastFrame = -50;
		for (int f = 0; f < 250; f++)
		{
			Engine.Run(1);
			foreach (AIController ai in Object.FindObjectsOfType<AIController>().Except(seen))
			{
				Assert.InRange(ai.transform.position.z - Player().transform.position.z, 189.9f, 210.1f);
				Assert.Contains(ai.transform.position.x, Constants.INSTANTIATEPOINTSX);
				Assert.True(f - lastFrame >= 50);
				lastFrame = f;
				seen.Add(ai);
			}
		}
		Assert.Equal(Constants.MAX_AI_CARS_IN_GAME, seen.Count);
	}

	[Fact]
	public void TrafficWaitsForARunningGameTheRoadBelow5800AndSpeed()
	{
		QuietGame(GameModes.oneWay);
		PlayerControllerCar car = Player();
		Engine.Run(60);
		Assert.Empty(Object.FindObjectsOfType<AIController>());
		GameManager.Instance.GameStatus = GameStateTypes.gameRunning;
		GameObject.Find("TrackManager").GetComponent<TrackManager>().enabled = false;
		// No traffic appears while the game is over, nor at z 5800 or z 0 with the speed one below
		// the threshold.
		car.transform.position = new Vector3(1.33f, -1.1f, 5800);
		car.yNomalSpeed = Constants.GENERATE_TRAFFIC_AT_SPEED - 1;
		Engine.Run(60);
		Assert.Empty(Object.FindObjectsOfType<AIController>());
		car.transform.position = new Vector3(1.33f, -1.1f, 0);
		Engine.Run(60);
		Assert.Empty(Object.FindObjectsOfType<AIController>());
	}

	[Fact]
	public void NewCarSpawnsAtOnceAndNeverTheSamePrefabTwiceRunning()
	{
		AIPoolManager pool = QuietGame(GameModes.oneWay);
		for (int i = 0; i < 20; i++)
		{
			int last = pool.lastSpawnPrefab;
			pool.newCar = true;
			Engine.Run(1);
			Assert.NotEqual(last, pool.lastSpawnPrefab);
		}
	}

	[Fact]
	public void TheCapGrowsByOneAtEachDistanceStepUpToTen()
	{
		AIPoolManager pool = QuietGame(GameModes.oneWay);
		// One frame adds about 0.6 distance, so starting 0.1 short crosses the step. Once the cap
		// is set to 10, it stays at 10.
		Player().distanceTraveled = Constants.DISTANCE_TO_INCREASE_CARS - 0.1f;
		Engine.Run(1);
		Assert.Equal(Constants.MAX_AI_CARS_IN_GAME + 1, pool.MAX_AI_CARS_IN_GAME);
		Player().distanceTraveled = 2 * Constants.DISTANCE_TO_INCREASE_CARS + 5;
		Engine.Run(1);
		Assert.Equal(Constants.MAX_AI_CARS_IN_GAME + 2, pool.MAX_AI_CARS_IN_GAME);
		pool.MAX_AI_CARS_IN_GAME = 10;
		Player().distanceTraveled = 3 * Constants.DISTANCE_TO_INCREASE_CARS - 0.1f;
		Engine.Run(1);
		Assert.Equal(10, pool.MAX_AI_CARS_IN_GAME);
	}

	[Fact]
	public void AICarsKeepTheirLaneFollowTheCarAheadAndBrakeForThePlayer()
	{
		AIPoolManager pool = QuietGame(GameModes.twoWay);
		// The cars are: one 80 ahead at x 4, a prefab-2 car 15 behind it, an oncoming car at x -4,
		// and one 6 behind the player in the player's lane.
		AIController ahead = Car(pool, 0, 4, 80), follower = Car(pool, 2, 4, 65), oncoming = Car(pool, 1, -4, 80), behind = Car(pool, 1, 1.33f, -6);
		Engine.Run(1);
		// The follower drops to the speed of 12 held by the car ahead.
		Assert.Equal(0f, behind.ySpeed);
		Engine.Run(5);
		Assert.Equal(8f, behind.ySpeed);
		Assert.Equal(4f, ahead.transform.position.x);
		Assert.Equal(12f, ahead.rigidbody.velocity.z);
		Assert.Equal(12f, follower.ySpeed);
		Assert.Equal(-16f, oncoming.rigidbody.velocity.z);
		Assert.Equal(180f, oncoming.transform.eulerAngles.y, 1);
	}

	[Fact]
	public void AFasterCarOvertakesWithItsIndicatorFlickeringUntilItReachesTheLane()
	{
		AIPoolManager pool = QuietGame(GameModes.oneWay);
		Car(pool, 0, -4, 80);
		// The prefab-2 car must start changing lane, flash its right indicator, and settle within
		// 0.2 of -1.33.
		AIController fast = Car(pool, 2, -4, 68);
		Engine.Run(1);
		Assert.True(fast.changingLane);
		bool on = false, off = false;
		for (int f = 0; f < 100 && fast.changingLane; f++)
		{
			on |= fast.rightLight.activeSelf;
			off |= !fast.rightLight.activeSelf;
			Engine.Run(1);
		}
		Assert.True(on && off);
		Assert.InRange(fast.transform.position.x, -1.53f, -1.13f);
		Assert.False(fast.rightLight.activeSelf || fast.leftLight.activeSelf);
	}

	[Fact]
	public void OvertakingStepsOuterLanesInSwapsInnerLanesAndNeedsAClearSide()
	{
		AIPoolManager pool = QuietGame(GameModes.oneWay);
		// From lane 4 the fast car steps in to 1.33, and from -1.33 it swaps across to 1.33. At
		// -4, a car level with it in -1.33 keeps it in its lane.
		Car(pool, 0, 4, 100);
		AIController fromRightMost = Car(pool, 2, 4, 88);
		Car(pool, 0, -1.33f, 140);
		AIController fromLeft = Car(pool, 2, -1.33f, 128);
		Car(pool, 0, -4, 180);
		AIController blocked = Car(pool, 2, -4, 168);
		Car(pool, 0, -1.33f, 168);
		Engine.Run(40);
		Assert.Equal(1.33f, fromRightMost.transform.position.x, 0.2f);
		Assert.Equal(1.33f, fromLeft.transform.position.x, 0.2f);
		Assert.Equal(-4f, blocked.transform.position.x);
	}

	[Fact]
	public void ACloseCallIsReportedOncePerSpawnAndPassedCarsAreRecycled()
	{
		AIPoolManager pool = QuietGame(GameModes.oneWay);
		AIController ai = Car(pool, 0, 4, 1);
		Engine.Run(10);
		Assert.Equal(1, Player().closePasses);
		Engine.Run(100);
		Assert.False(ai.gameObject.activeSelf);
		Assert.Equal(0, ObjectPool.CountSpawned(pool.aiCar[0]));
		// The pool hands back the recycled instance, and its new spawn counts a second pass.
		Assert.Same(ai, Car(pool, 0, -1.33f, 1));
		Engine.Run(10);
		Assert.Equal(2, Player().closePasses);
	}

	[Fact]
	public void CarsAreRecycledPast220AheadOr20BehindOrTouchingAnotherMoreThan160Ahead()
	{
		AIPoolManager pool = QuietGame(GameModes.oneWay);
		// Each limit is tested 2 units either side of it. Cars 2 apart count as touching: they are
		// dropped at 170 and 172, beyond 160, but kept at 150 and 152.
		AIController[] gone = { Car(pool, 0, -4, 222), Car(pool, 0, -4, -22), Car(pool, 0, -1.33f, 170), Car(pool, 0, -1.33f, 172) };
		AIController[] kept = { Car(pool, 0, 4, 218), Car(pool, 0, 4, -18), Car(pool, 0, -4, 150), Car(pool, 0, -4, 152) };
		Engine.Run(2);
		Assert.All(gone, ai => Assert.False(ai.gameObject.activeSelf));
		Assert.All(kept, ai => Assert.True(ai.gameObject.activeSelf));
	}

	[Fact]
	public void AICarManagerPoolsTwoCopiesPerPrefabAndPutsANewCarAhead()
	{
		QuietGame(GameModes.oneWay);
		AICarManager manager = GameObject.Find("AICarManager").GetComponent<AICarManager>();
		// The pool holds two copies of each prefab: 1, 2, 3, then 3, 2, 1.
		Assert.Equal(new[] { "Car1", "Car2", "Car3", "Car3", "Car2", "Car1" }.Select(name => name + "(Clone)"), manager.aiCarsArray.Select(car => car.name));
		Assert.DoesNotContain(manager.aiCarsArray, car => car.activeSelf);
		manager.NewCar = true;
		Engine.Run(1);
		GameObject newCar = (GameObject)manager.inGameAiCarsList[0];
		Assert.True(newCar.activeSelf);
		Assert.Equal(new Vector3(4, -0.12f, Player().transform.position.z + 125), newCar.transform.position);
		manager.removeCar = true;
		Engine.Run(1);
		Assert.Empty(manager.inGameAiCarsList);
		Assert.False(newCar.activeSelf);
	}

	[Fact]
	public void TheRoadIsLaidAheadAndWrapsBackToZeroWithThePlayer()
	{
		QuietGame(GameModes.oneWay);
		TrackManager track = GameObject.Find("TrackManager").GetComponent<TrackManager>();
		track.tracksLimit = 4;
		// Sections lie 100 apart. After 450 frames the road and the player wrap back near 0, while
		// the distance keeps counting.
		Assert.Equal(new float[] { 0, 100 }, RoadZ(track));
		Engine.Run(100);
		Assert.Equal(new float[] { 100, 200 }, RoadZ(track));
		Assert.NotSame(track.ingameTracksObjsList.First.Value, track.ingameTracksObjsList.Last.Value);
		Assert.Equal(2, track.initiatedTracks.Count(section => section.activeSelf));
		Engine.Run(350);
		Assert.Equal(new float[] { 0, 100 }, RoadZ(track));
		Assert.InRange(Player().transform.position.z, -50f, 0f);
		Assert.InRange(Player().distanceTraveled, 270f, 280f);
		GameObject oldest = track.ingameTracksObjsList.First.Value;
		// The oldest section is moved to z 200 instead of a new one being made.
		track.createNew = true;
		Engine.Run(1);
		Assert.Same(oldest, track.ingameTracksObjsList.Last.Value);
		Assert.Equal(200f, oldest.transform.position.z);
	}
}
