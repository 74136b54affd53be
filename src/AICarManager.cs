/*
 * Keeps a fixed set of pre-built, inactive AI car objects and turns them on or off on request.
 * Start makes two inactive copies of every prefab and reads the car limit from Constants. Each
 * Update copies the active list into an array, reads the player's z position plus 125 and the
 * player's speed, then acts on the public NewCar and removeCar flags, clearing each flag once it
 * has been handled.
 */
using UnityEngine;
using System.Collections;

public class AICarManager : MonoBehaviour 
{
	public GameObject playerObj;
	public GameObject[] aiCarsPrefabs;
	public GameObject[] aiCarsArray;
	public GameObject[] inGameAICarsArray;
	public ArrayList inGameAiCarsList;

	public int maxAICars;
	public int currentAICars;
	public int totalAICarsPrefabs;
	public int totalAICarsObjects;
	public Vector3 instantiatePoint;
	public bool NewCar = false;
	public bool removeCar = false;

	public float rightInstantiatePoint = 4.0f;
	public float leftInstantiatePoint = -4.0f;
	public float playerPosition;
	public float playerSpeed;
	
	void Start()
	{
		playerObj = GameObject.FindGameObjectWithTag ("Player");
		totalAICarsPrefabs = aiCarsPrefabs.Length;
		totalAICarsObjects = totalAICarsPrefabs * 2;
		aiCarsArray = new GameObject[totalAICarsObjects];
		for (int i=0; i < totalAICarsPrefabs; i++) 
		{
			aiCarsArray [i] = Instantiate (aiCarsPrefabs [i]) as GameObject;
			aiCarsArray [i].SetActive (false);
			// Slots i and totalAICarsObjects-1-i pair up, so every slot gets filled: with 3
			// prefabs the 6 slots hold prefab 0 at 0 and 5, prefab 1 at 1 and 4, and prefab 2 at 2
			// and 3.
			aiCarsArray [totalAICarsObjects - 1- i] = Instantiate (aiCarsPrefabs [i]) as GameObject;
			aiCarsArray [totalAICarsObjects - 1-i].SetActive (false);
		}
		maxAICars = Constants.MAX_AI_CARS_IN_GAME;
		inGameAiCarsList = new ArrayList (maxAICars);
		instantiatePoint = new Vector3(rightInstantiatePoint, -0.12f, 0.0f);
	}
	void instantiateAICar()
	{
		if (NewCar) 
		{
			// The integer Random.Range excludes its upper bound, so any slot from 0 to
			// totalAICarsObjects-1 can be picked; ArrayList.Add returns the index the car was
			// stored at.
			int thisIndex = inGameAiCarsList.Add (aiCarsArray[Random.Range(0, totalAICarsObjects)]);
			GameObject aiCar = inGameAiCarsList [thisIndex] as GameObject;

			// The car appears 125 units ahead of the player, because Update adds that offset. x
			// and y keep the values set in Start (rightInstantiatePoint and -0.12).
			instantiatePoint.z = playerPosition;
			aiCar.transform.position = instantiatePoint;
			aiCar.SetActive (true);
			NewCar = false;
		}
		if (removeCar) 
		{
			if (inGameAiCarsList.Count > 0) 
			{
				// Removes a random active car; when the list is empty the request is simply
				// cleared.
				GameObject removed = inGameAiCarsList [Random.Range(0, inGameAiCarsList.Count)] as GameObject;
				inGameAiCarsList.Remove (removed);
				removed.SetActive (false);
			}
			removeCar = false;
		}
	}
	public void FixedUpdate () 
	{
	}
	void Update () 
	{
		inGameAICarsArray = (inGameAiCarsList.ToArray(typeof(GameObject)) as GameObject[]);

		playerPosition = playerObj.transform.position.z + 125f;
		playerSpeed = playerObj.rigidbody.velocity.magnitude;
		instantiateAICar ();
	}		
}
