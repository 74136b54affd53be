/*
 * Builds each scene the example runs by hand. Engine.Reset empties the world, every root is
 * created inactive, its components get their field values, and SetActive(true) then fires Awake
 * and OnEnable in the order the roots are activated. Template objects sit under an inactive
 * Prefabs root, so their scripts never run until Instantiate copies them. ClickTheWall drives the
 * mouse for the effects scene.
 */
using UnityEngine;

/// <summary>
/// Unity's part of a scene load: each object is built with its inspector values before it is active.
/// Prefabs stay under the inactive root "Prefabs".
/// </summary>
public static class Scenes
{
	/// <summary>
	/// A root object is made inactive so components added afterwards get no Awake or OnEnable yet.
	/// A child keeps its own active flag but is inactive through its parent, and it wakes when that
	/// parent is activated.
	/// </summary>
	static GameObject New(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		if (parent == null)
			go.SetActive(false);
		return go;
	}

	static GameObject Box(string name, Transform parent, string tag, Vector3 size)
	{
		GameObject go = New(name, parent);
		go.tag = tag;
		go.AddComponent<BoxCollider>().size = size;
		return go;
	}

	static GameObject MainCamera(Vector3 position)
	{
		GameObject camera = New("Main Camera", null);
		camera.tag = "MainCamera";
		camera.transform.position = position;
		camera.AddComponent<Camera>();
		return camera;
	}

	static AIController Car(GameObject prefabs, string name, float speed)
	{
		GameObject car = New(name, prefabs.transform);
		AIController ai = car.AddComponent<AIController>();
		ai.xSpeed = 5;
		ai.ySpeed = ai.yNormalSpeed = speed;
		// Braking speed is half the normal one, so Car1 at 12 brakes to 6.
		ai.yBreakSpeed = speed / 2;
		ai.tilt = 2;
		ai.yPosition = -1.1f;
		ai.xDistanceFromCar = new float[] { 1, 3.5f };
		ai.zDistanceFromCar = new float[] { -2, 2 };
		car.AddComponent<Rigidbody>();
		Box("body", car.transform, "AICollider", new Vector3(1.8f, 1.5f, 4));
		GameObject lights = New("backLights", car.transform);
		New("left", lights.transform);
		New("right", lights.transform);
		return ai;
	}

	public static void GameScene(GameModes mode)
	{
		Engine.Reset();
		GameObject prefabs = New("Prefabs", null);

		GameObject manager = New("GameManager", null);
		// GameManager is activated before every other root, so its Awake has set
		// GameManager.Instance before any other script's Awake or OnEnable runs.
		GameManager gameManager = manager.AddComponent<GameManager>();
		gameManager.GameMode = mode;
		gameManager.GameStatus = GameStateTypes.gameRunning;
		manager.SetActive(true);

		// Camera.main finds this camera by its MainCamera tag; x 1.33 matches the player's start.
		MainCamera(new Vector3(1.33f, 2, -8)).SetActive(true);

		GameObject player = New("Player", null);
		player.tag = "Player";
		PlayerControllerCar car = player.AddComponent<PlayerControllerCar>();
		car.xSpeed = 6;
		car.ySpeed = 30;
		car.yBootSpeed = 45;
		car.tilt = 2;
		car.xMin = -4.5f;
		car.xMax = 4.5f;
		car.wheelFLTrans = New("wheelFL", player.transform).transform;
		car.wheelFRTrans = New("wheelFR", player.transform).transform;
		car.wheelRLTrans = New("wheelRL", player.transform).transform;
		car.wheelRRTrans = New("wheelRR", player.transform).transform;
		player.AddComponent<Rigidbody>();
		Box("collider", player.transform, "PlayerCollider", new Vector3(1.8f, 1.5f, 4));
		player.transform.position = new Vector3(1.33f, -1.1f, 0);
		player.SetActive(true);

		GameObject track = New("TrackManager", null);
		TrackManager trackManager = track.AddComponent<TrackManager>();
		trackManager.tracksLimit = 12;
		trackManager.trackPrefabsArray = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// Road templates are 12 wide and 100 long in z, placed at y -2, below the cars' y of
			// -1.1.
			trackManager.trackPrefabsArray[i] = Box("Road" + i, prefabs.transform, "Untagged", new Vector3(12, 0.2f, 100));
			trackManager.trackPrefabsArray[i].transform.position = new Vector3(0, -2, 0);
		}
		track.SetActive(true);

		AIController[] cars = { Car(prefabs, "Car1", 12), Car(prefabs, "Car2", 16), Car(prefabs, "Car3", 20) };
		GameObject pool = New("AIPoolManager", null);
		// The pool holds the AIController of each template and the car manager holds their
		// GameObjects; both name the same three objects.
		pool.AddComponent<AIPoolManager>().aiCar = cars;
		pool.SetActive(true);
		GameObject carManager = New("AICarManager", null);
		carManager.AddComponent<AICarManager>().aiCarsPrefabs = new GameObject[] { cars[0].gameObject, cars[1].gameObject, cars[2].gameObject };
		carManager.SetActive(true);

		GameObject touch = New("TouchController", null);
		// The area is in touch coordinates, x 20 to 180 and y 130 to 290. TouchScreenVal.Draw
		// flips it to a GUI rect at y 480 - 130 - 160 = 190 on the 480-high screen.
		touch.AddComponent<TouchController>().analogController = new TouchScreenVal { area = new Rect(20, 130, 160, 160) };
		touch.SetActive(true);
	}

	public static void EffectsScene()
	{
		Engine.Reset();
		GameObject prefabs = New("Prefabs", null);

		GameObject camera = MainCamera(new Vector3(0, 1, -10));
		camera.AddComponent<MouseLook>();
		camera.AddComponent<Rigidbody>();
		camera.SetActive(true);

		GameObject effect = New("Explosion", prefabs.transform);
		ParticleSystem particles = effect.AddComponent<ParticleSystem>();
		particles.duration = 2;
		particles.loop = false;
		effect.AddComponent<WFX_AutoDestructShuriken>();
		effect.AddComponent<WFX_Demo_RandomDir>();
		GameObject light = New("Light", effect.transform);
		light.AddComponent<Light>();
		light.AddComponent<WFX_LightFlicker>().time = 0.1f;
		light.AddComponent<WFX_Demo_DeleteAfterDelay>().delay = 1;
		GameObject sparks = New("Sparks", effect.transform);
		// A unit quad in the xy plane, centred on the origin; its vertex 0, (-0.5, -0.5, 0), is
		// the one Program prints.
		Mesh quad = new Mesh { name = "Quad" };
		quad.vertices = new Vector3[] { new Vector3(-0.5f, -0.5f, 0), new Vector3(0.5f, -0.5f, 0), new Vector3(-0.5f, 0.5f, 0), new Vector3(0.5f, 0.5f, 0) };
		sparks.AddComponent<ParticleSystemRenderer>().mesh = quad;
		sparks.AddComponent<WFX_ParticleMeshBillboard>();

		GameObject demo = New("WFX_Demo", null);
		demo.AddComponent<WFX_Demo>().effect = effect;
		demo.SetActive(true);

		// The wall spans x -5 to 5 and y -4 to 6 at z 5, in front of the camera at z -10.
		GameObject wall = Box("Wall", null, "Untagged", new Vector3(10, 10, 1));
		wall.transform.position = new Vector3(0, 1, 5);
		wall.AddComponent<WFX_Demo_Wall>().demo = demo.GetComponent<WFX_Demo>();
		wall.SetActive(true);
	}

	/// <summary>
	/// The first frame lets every script run Start before the click. The second frame, with the
	/// button newly down, raycasts from the main camera and sends OnMouseDown to the object hit.
	/// Releasing afterwards keeps later frames from sending OnMouseDrag. The method returns null if
	/// no clone was spawned.
	/// </summary>
	public static GameObject ClickTheWall()
	{
		Engine.Run(1);
		Input.mousePosition = new Vector3(520, 300, 0);
		Input.mouseButton = true;
		Engine.Run(1);
		Input.mouseButton = false;
		return GameObject.Find("Explosion(Clone)");
	}

	public static void ColorPickerScene()
	{
		Engine.Reset();
		MainCamera(new Vector3(0, 0, -10)).SetActive(true);

		GameObject picker = New("ColorPicker", null);
		picker.AddComponent<ColorPicker>().color = new HSBColor { h = 0.25f, s = 1, b = 1, a = 1 };
		picker.AddComponent<ExampleColorReceiver>();
		GameObject bar = Box("HueBar", picker.transform, "Untagged", new Vector3(4, 0.5f, 0.1f));
		bar.AddComponent<ColorHuePicker>();
		// The handle is the child that Draggable moves to the drag point on the bar.
		bar.AddComponent<Draggable>().handle = New("Handle", bar.transform).transform;
		picker.SetActive(true);
	}
}
