using System;
using UnityEngine;

string scene = args.Length > 0 ? args[0] : "game";
if (scene == "game")
{
	GameModes mode = args.Length > 1 ? Enum.Parse<GameModes>(args[1]) : GameModes.oneWay;
	int seconds = args.Length > 2 ? int.Parse(args[2]) : 60;
	Scenes.GameScene(mode);
	PlayerControllerCar car = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControllerCar>();
	AIPoolManager pool = GameObject.Find("AIPoolManager").GetComponent<AIPoolManager>();
	TrackManager track = GameObject.Find("TrackManager").GetComponent<TrackManager>();
	Console.WriteLine("game, " + mode + ": lanes " + string.Join(" ", Constants.INSTANTIATEPOINTSZ));
	for (int s = 1; s <= seconds; s++)
	{
		Engine.Run(50);
		string road = "", cars = "";
		foreach (GameObject section in track.ingameTracksObjsList)
			road += " " + section.transform.position.z;
		foreach (AIController ai in UnityEngine.Object.FindObjectsOfType<AIController>())
			cars += string.Format(" {0}:{1:F0}@{2:F1}", ai.lanePosition, ai.transform.position.z, ai.Speed);
		Console.WriteLine("{0,3}s player z {1:F1} x {2:F2} speed {3:F1} distance {4:F1} close passes {5} cap {6} | road{7} | cars{8}",
			s, car.transform.position.z, car.transform.position.x, car.Speed, car.distanceTraveled, car.closePasses, pool.MAX_AI_CARS_IN_GAME, road, cars);
	}
}
else
	Console.WriteLine("usage: game [oneWay|twoWay] [seconds]");
