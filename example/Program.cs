/*
 * Runs one of three scenes picked by the first argument and prints their state as the engine
 * steps. The game scene prints the player, the road sections and the AI cars once per simulated
 * second. The effects scene clicks the wall, reports the spawned effect and its light until the
 * effect is destroyed, then turns the camera by mouse. The colour picker scene drags along the hue
 * bar and prints the hue after each step.
 */
using System;
using UnityEngine;

string scene = args.Length > 0 ? args[0] : "game";
if (scene == "game")
{
	// Enum.Parse is case-sensitive and throws on a name that is not a GameModes member; int.Parse
	// below throws on a non-number.
	GameModes mode = args.Length > 1 ? Enum.Parse<GameModes>(args[1]) : GameModes.oneWay;
	int seconds = args.Length > 2 ? int.Parse(args[2]) : 60;
	Scenes.GameScene(mode);
	PlayerControllerCar car = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControllerCar>();
	AIPoolManager pool = GameObject.Find("AIPoolManager").GetComponent<AIPoolManager>();
	TrackManager track = GameObject.Find("TrackManager").GetComponent<TrackManager>();
	Console.WriteLine("game, " + mode + ": lanes " + string.Join(" ", Constants.INSTANTIATEPOINTSX));
	for (int s = 1; s <= seconds; s++)
	{
		// At a fixed 0.02 s a frame, 50 frames are one second of game time, so s counts seconds.
		Engine.Run(50);
		string road = "", cars = "";
		foreach (GameObject section in track.ingameTracksObjsList)
			road += " " + section.transform.position.z;
		// Only cars on active objects are found, so a car recycled into the pool, which
		// deactivates it, drops out of the listing.
		foreach (AIController ai in UnityEngine.Object.FindObjectsOfType<AIController>())
			cars += string.Format(" {0}:{1:F0}@{2:F1}", ai.lanePosition, ai.transform.position.z, ai.Speed);
		Console.WriteLine("{0,3}s player z {1:F1} x {2:F2} speed {3:F1} distance {4:F1} close passes {5} cap {6} | road{7} | cars{8}",
			s, car.transform.position.z, car.transform.position.x, car.Speed, car.distanceTraveled, car.closePasses, pool.MAX_AI_CARS_IN_GAME, road, cars);
	}
}
else if (scene == "effects")
{
	Scenes.EffectsScene();
	GameObject effect = Scenes.ClickTheWall();
	Console.WriteLine("click at {0}: effect at {1} facing {2}", Input.mousePosition, effect.transform.position, effect.transform.forward);
	Mesh shared = GameObject.Find("WFX_Demo").GetComponent<WFX_Demo>().effect.transform.FindChild("Sparks").GetComponent<ParticleSystemRenderer>().mesh;
	Transform sparks = effect.transform.FindChild("Sparks");
	Console.WriteLine("billboard vertex 0 {0}, in the world {1}; shared mesh vertex 0 {2}",
		sparks.GetComponent<ParticleSystemRenderer>().mesh.vertices[0], sparks.rotation * sparks.GetComponent<ParticleSystemRenderer>().mesh.vertices[0], shared.vertices[0]);
	Light light = effect.transform.FindChild("Light").GetComponent<Light>();
	bool lit = light.enabled, lightGone = false;
	// A destroyed object tests false, so this steps one frame at a time until the effect's own
	// scripts destroy it.
	while (effect)
	{
		Engine.Run(1);
		if (!lightGone && !light)
		{
			lightGone = true;
			Console.WriteLine("{0:F2}s light removed", Time.time);
		}
		else if (!lightGone && light.enabled != lit)
		{
			lit = light.enabled;
			Console.WriteLine("{0:F2}s light {1}", Time.time, lit ? "on" : "off");
		}
	}
	Console.WriteLine("{0:F2}s effect destroyed", Time.time);
	Input.axes["Mouse X"] = 1;
	Input.axes["Mouse Y"] = 1;
	Engine.Run(10);
	Console.WriteLine("mouse turned 10 frames: camera angles {0}", Camera.main.transform.localEulerAngles);
}
else if (scene == "colorpicker")
{
	Scenes.ColorPickerScene();
	Engine.Run(1);
	ColorPicker picker = GameObject.Find("ColorPicker").GetComponent<ColorPicker>();
	Transform handle = GameObject.Find("Handle").transform;
	Input.mouseButton = true;
	// The button stays held, so the first frame sends OnMouseDown and the later ones OnMouseDrag.
	// x runs 320, 360, 400, 440, 480, and each printed line ends with the state the next frame
	// left.
	for (int x = 320; x <= 480; x += 40)
	{
		Console.WriteLine("hue {0:F2} handle x {1:F2} label {2}", picker.color.h, handle.position.x, GUI.drawn[0].text);
		Input.mousePosition = new Vector3(x, 240, 0);
		Engine.Run(1);
		Console.Write("mouse at x {0}: ", x);
	}
	Console.WriteLine("hue {0:F2} handle x {1:F2} label {2}", picker.color.h, handle.position.x, GUI.drawn[0].text);
}
else
	Console.WriteLine("usage: game [oneWay|twoWay] [seconds] | effects | colorpicker");
