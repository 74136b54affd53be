using UnityEngine;

public class TrackManager : MonoBehaviour
{
	
	/// <summary>
	/// When currentTrackNo reaches this limit, the road wraps back to z = 0.
	/// </summary>
	public int tracksLimit = 4;   //a temporary limit
	public GameObject playerObj ;
	public GameObject[] trackPrefabsArray;  //scene objects
	public GameObject[] initiatedTracks;  //A copy of the prefabArray
	public System.Collections.Generic.LinkedList< GameObject > ingameTracksObjsList;  //useful for removing the last from the list
	public int currentTrackNo;  //so that track are moved up in z axis accordingly
	public int totalTracks;
	public Vector3 trackObjExtents;  //to know its height or width
	public bool createNew; //So that logic is resolved at Update.
	public int lastInitiatedTrackIndex; // To make sure that n currently used track do not comeup
	public GameObject tempGO;
	public Vector3 tempPos;
	public bool movingToOrigin;
	// Use this for initialization
	void Start () {

		playerObj =GameObject.FindGameObjectWithTag("Player");
		//Create the initial track
		totalTracks = trackPrefabsArray.Length;
		currentTrackNo = 0;
		ingameTracksObjsList = new System.Collections.Generic.LinkedList< GameObject >();
		initiatedTracks = new GameObject[totalTracks];
		for( int i = 0 ; i < totalTracks ; i++ )
		{
			// Each prefab is instanced once and kept inactive; sections are reused from this pool
			// and never destroyed.
			tempGO = initiatedTracks[i] = Instantiate(trackPrefabsArray[i]) as GameObject;
			tempGO.SetActive(false);

		}

		// Two sections are laid end to end, one length (2 × extents.z) apart, e.g. extents.z 50
		// gives z 0 and 100. currentTrackNo ends at 2.
		for( int i = 0 ; i < 2 ; i++ )
		{
			currentTrackNo++;
			tempGO = initiatedTracks[getNewTrackIndex()];
			tempGO.SetActive(true);
			// The extents come from whichever section was activated last, so all sections are
			// treated as equal in length.
			trackObjExtents = tempGO.GetComponent<BoxCollider>().bounds.extents;
			tempPos = tempGO.transform.position;
			tempPos.z = trackObjExtents.z*2*i;
			tempGO.transform.position = tempPos;
			ingameTracksObjsList.AddLast(tempGO);
		}

	
	}

	void deActivateObject(GameObject go)
	{
		//We will move them outside the reach of the camera.
		//No further calculation needed
		go.transform.position = new Vector3( go.transform.position.x, 20000 , go.transform.position.z );
	}

	void activateObject(GameObject go)
	{
		go.transform.position = new Vector3( go.transform.position.x, -1.19f , go.transform.position.z );
	}

	int getNewTrackIndex()
	{
		int tempIndex = Random.Range(0,totalTracks);
		// The roll is repeated so the same pool section is not picked twice in a row; with one
		// prefab a repeat is allowed, or this loop would never end.
		while(tempIndex == lastInitiatedTrackIndex && totalTracks > 1)
		{
			tempIndex = Random.Range(0,totalTracks);
		}

		lastInitiatedTrackIndex = tempIndex;
		return tempIndex;

	}

	public void AppendNewTrack()
	{
		if(currentTrackNo < tracksLimit)
		{
			tempGO = initiatedTracks[getNewTrackIndex()];

			// A pick that is not yet in play replaces the oldest section, which is hidden; either
			// way the oldest leaves the list head.
			if(!tempGO.activeInHierarchy)
			{
				ingameTracksObjsList.First.Value.SetActive(false);
			}
			ingameTracksObjsList.RemoveFirst();
			tempPos = tempGO.transform.position; //so that only z is changed
			// e.g. extents.z 50 and currentTrackNo 3 give z 300.
			tempPos.z = trackObjExtents.z*2*currentTrackNo;
			tempGO.transform.position = tempPos;
			ingameTracksObjsList.AddLast(tempGO); //So people are not using it
			
			currentTrackNo++; //Since the start has been changed, so after this always create at tracks 0 2 4 ...

			tempGO.SetActive(true);

		}
		else
		{//the other things are working fine, so it is not a bug, but move to track 0
			MoveToOrigin();

		}

	}

	void MoveToOrigin()//set beginning to zero again
	{
		// The appended section lands at 2 × extents.z, the player's section then moves to z 0, and
		// currentTrackNo ends at 2.
		currentTrackNo = 1;
		AppendNewTrack();
		MovePlayerTrackToORigin();
	}

	void MovePlayerTrackToORigin()
	{
		tempGO = ingameTracksObjsList.First.Value;
		Vector3 savedScale = playerObj.transform.localScale;
		// The player moves with its section; the scale is restored because reparenting keeps the
		// world transform and can change localScale.
		playerObj.transform.parent = tempGO.transform;

		ingameTracksObjsList.RemoveFirst();
		tempPos = tempGO.transform.position;
		tempPos.z = trackObjExtents.z*2*0;
		tempGO.transform.position = tempPos;
		playerObj.transform.parent = null;
		playerObj.transform.localScale = savedScale;
		ingameTracksObjsList.AddFirst(tempGO);
	}
	
	// Update is called once per frame
	void Update () {

		if( playerObj == null )
		{
			playerObj = GameObject.FindGameObjectWithTag("Player") ;
		}
		if(playerObj.transform.position.z >= ingameTracksObjsList.Last.Value.transform.position.z - trackObjExtents.z)
		{
			AppendNewTrack();
		}
		// Moves the oldest section to the front without drawing from the pool, then clears the
		// flag.
		if(createNew)//if condition becomes true once only, never execute the below lines, if false at all times
		{
			tempGO = ingameTracksObjsList.First.Value;
			ingameTracksObjsList.RemoveFirst();
			tempPos = tempGO.transform.position; //so that only z is changed
			tempPos.z = trackObjExtents.z*2*currentTrackNo;
			tempGO.transform.position = tempPos;
			ingameTracksObjsList.AddLast(tempGO); //So people are not using it
			createNew = false;
			currentTrackNo++; //Since the start has been changed, so after this always create at tracks 0 2 4 ...
		}
	
	}
}
