using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	static PlayerControllerCar Player()
	{
		return GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControllerCar>();
	}

	[Fact]
	public void J1_PlayerDrivesAtItsSpeedAndSteersByTiltWithinItsLimits()
	{
		Scenes.GameScene(GameModes.oneWay);
		PlayerControllerCar car = Player();
		Quaternion wheel = car.wheelFLTrans.localRotation;
		Input.acceleration = new Vector3(0.5f, 0, 0);
		Engine.Run(100);
		Assert.Equal(1f, car.inputHorizontal);
		Assert.InRange(car.transform.position.x, car.xMax, car.xMax + car.xSpeed * Time.deltaTime + 0.001f);
		Assert.Equal(30f, car.rigidbody.velocity.z);
		Assert.Equal(car.xSpeed * car.tilt, car.transform.eulerAngles.y, 2);
		Assert.NotEqual(wheel, car.wheelFLTrans.localRotation);
		Assert.InRange(car.distanceTraveled, 58f, 62f);
	}
}
