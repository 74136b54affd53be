/*
 * Spawns pooled traffic ahead of the player. Each Update raises the car limit as distance grows,
 * counts the spawned instances of every prefab, and starts spawnNewCar when the count is below the
 * limit, the player is fast enough, the player is before z 5800, and the game is not over.
 * spawningCar stays true through the coroutine's one-second wait, which allows at most one regular
 * spawn per second. Setting newCar starts an extra spawn that skips these checks.
 */
using UnityEngine;
using System.Collections;

public class AIPoolManager : MonoBehaviour 
{
	public AIController[] aiCar;
	public bool newCar = false;
	public GameObject playerObj;
	public Vector3 instantiatePoint;
	public bool removeCar = false;

	public float rightInstantiatePoint = 4.0f;
	public float leftInstantiatePoint = -4.0f;
	public float playerPosition;
	public float playerSpeed;
	public int totalCarsInGame;
	public int totalPrefabs;
	public bool spawningCar = false;
	public int lastSpawnPrefab = 4;
	private float[] instantiatePointsX;
	public LanePositionType lanePosition;
	public LanePositionType temp;

	public GameManager gameManager;
	public int distanceTraveled;
	public int GENERATE_TRAFFIC_AT_SPEED = Constants.GENERATE_TRAFFIC_AT_SPEED;
	public int MAX_AI_CARS_IN_GAME = Constants.MAX_AI_CARS_IN_GAME;
	public int DISTANCE_TO_INCREASE_CARS = Constants.DISTANCE_TO_INCREASE_CARS;
	public int nextDistance = Constants.DISTANCE_TO_INCREASE_CARS;

	void Start()
	{
		gameManager = GameManager.Instance;
		instantiatePointsX = new float[]{Constants.INSTANTIATEPOINTSX[0], 
															 Constants.INSTANTIATEPOINTSX[1], 
															 Constants.INSTANTIATEPOINTSX[2], 
															 Constants.INSTANTIATEPOINTSX[3]};
		totalPrefabs = aiCar.Length;
		playerObj = GameObject.FindGameObjectWithTag ("Player");
		instantiatePoint = new Vector3(0, -1.1f, 0.0f);
		MAX_AI_CARS_IN_GAME = Constants.MAX_AI_CARS_IN_GAME;
	}
	IEnumerator spawnNewCar()
	{
		// Random.Range(-1, 2) yields -1, 0 or 1, so a player at z 300 gives a spawn z of 490, 500
		// or 510. The lane is one of the four centres.
		instantiatePoint.z = playerPosition + 200f + 10 * Random.Range(-1, 2);
		int lanToSpawn = Random.Range(0,4);
		instantiatePoint.x = instantiatePointsX[lanToSpawn];
		int prefabIndex = Random.Range (0, totalPrefabs);
		// Picks again so the same prefab is not used twice in a row, unless there is only one
		// prefab. The starting value of 4 rules out prefab 4 for the first spawn.
		while (prefabIndex == lastSpawnPrefab && totalPrefabs > 1) 
		{
			prefabIndex = Random.Range (0, totalPrefabs);
		}
		lastSpawnPrefab = prefabIndex;
		aiCar [prefabIndex].Spawn (instantiatePoint);
		yield return new WaitForSeconds(1.0f);
		spawningCar = false;
	}
	private void updateTotalCarsInGameLength()
	{
		distanceTraveled = (int) playerObj.GetComponent<PlayerControllerCar>().distanceTraveled;
		// Each time another DISTANCE_TO_INCREASE_CARS has been traveled, the limit rises by one,
		// up to 10. With a step of 500, it rises at 500, 1000 and so on.
		if (distanceTraveled >= nextDistance && MAX_AI_CARS_IN_GAME < 10) 
		{
			nextDistance += DISTANCE_TO_INCREASE_CARS;
			MAX_AI_CARS_IN_GAME++;
		}
	}
	// Update is called once per frame
	void Update () 
	{
		updateTotalCarsInGameLength();
		playerSpeed = playerObj.rigidbody.velocity.magnitude;
		playerPosition =  playerObj.transform.position.z;
		if (newCar) 
		{
			newCar = false;
			StartCoroutine("spawnNewCar");
		}
		// The count is rebuilt every frame from the pool, so recycled cars free their slots right
		// away.
		totalCarsInGame = 0;
		for (int i=0; i<totalPrefabs; i++) 
		{
			totalCarsInGame += ObjectPool.CountSpawned (aiCar [i]);
		}
		if (totalCarsInGame < MAX_AI_CARS_IN_GAME && 
		    spawningCar == false && playerSpeed >= GENERATE_TRAFFIC_AT_SPEED
		    && playerPosition < 5800f
		    && gameManager.GameStatus != GameStateTypes.gameOver) 
		{
			spawningCar = true;
			StartCoroutine("spawnNewCar");
		}
	}		
}
