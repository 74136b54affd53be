/*
 * Drives one pooled traffic car. Update works out the sideways and forward velocities, and
 * FixedUpdate applies them to the rigidbody. The lane is found by comparing x with four lane
 * centres from Constants. In two-way mode the low-numbered lanes face the player and drive toward
 * negative z. Each frame the car matches the speed of a car ahead, slows or stops for the player,
 * in one-way mode pulls into a clear neighbouring lane, blinks its indicator while changing lanes,
 * reports a close pass once, and returns itself to the pool when it is far from the player.
 * OnEnable recomputes direction and state each time the object is reused.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class AIController : MonoBehaviour 
{
	public float xSpeed;
	public float ySpeed;
	public float yOriginalSpeed;
	public float yBreakSpeed;
	public float yNormalSpeed;
	public float tilt;
	
	private float xMin;
	private float xMax;
	
	public float xInput;
	public float yInput;
	public float xMove;
	public float yMove;
	public float inputHorizontal;
	public float Speed;
	
	public GameObject playerObj;
	public float rightPoint = 4.0f;
	public float leftPoint = -4.0f;
	public float playerPosition;
	
	public float distanceFromPlayer;
	public float distanceFromPlayerX;
	public float yPosition;
	public float[] instantiatePointsX;
	public LanePositionType lanePosition;
	public LanePositionType targetLane;
	public bool changingLane; 
	
	private Vector3 rightForward; 
	private Vector3 rightForwardForward; 
	private Vector3 leftForward; 
	private Vector3 leftForwardForward; 
	private Vector3 rightBack;
	private Vector3 leftBack;
	public bool debug; 
	public bool changeLaneFlag; 
	public float playerDirection;
	public Vector3 tempv;
	public GameManager gameManager;
	public GameModes gameMode;
	public GameObject leftLight;
	public GameObject rightLight;
	public bool flickeringLghts;
	public float[] xDistanceFromCar;
	public float[] zDistanceFromCar;
	public bool reportedClose;
	/// <summary>
	/// Set by rayCastTest: the distance to an AI car straight ahead, or infinity when the ray hits
	/// nothing.
	/// </summary>
	public float distanceFromOtherCar = Mathf.Infinity;

	public void Awake()
	{
		instantiatePointsX = new float[]{Constants.INSTANTIATEPOINTSX[0], 
															 Constants.INSTANTIATEPOINTSX[1], 
															 Constants.INSTANTIATEPOINTSX[2], 
															 Constants.INSTANTIATEPOINTSX[3]};
		gameManager = GameManager.Instance;
		gameMode = gameManager.GameMode;
		// Start later overwrites this with yNormalSpeed, so after Start the speed OnEnable
		// restores is yNormalSpeed.
		yOriginalSpeed = ySpeed;
	}
	public void Start ()
	{
		xMin = instantiatePointsX[0];
		xMax = instantiatePointsX[3];
		yInput = 1f;
		ySpeed = yNormalSpeed;
		yOriginalSpeed = ySpeed;
		playerObj = GameObject.FindGameObjectWithTag ("Player");
		rightForward = Vector3.right + Vector3.forward;
		rightForwardForward = Vector3.right + Vector3.forward; 
		// This gives (1, 0, -2.2), so the ray points right and mostly backward. It starts 3 units
		// behind the car and covers the area behind it in the target lane.
		rightForwardForward.z = -2.2f; 
		leftForward = Vector3.left + Vector3.forward;
		leftForwardForward = Vector3.left + Vector3.forward; 
		leftForwardForward.z = -2.2f;
		rightBack = Vector3.right + Vector3.back;
		leftBack = Vector3.left + Vector3.back;
		leftLight = transform.FindChild ("backLights").FindChild ("left").gameObject;
		rightLight = transform.FindChild ("backLights").FindChild ("right").gameObject;
		leftLight.SetActive (false);
		rightLight.SetActive (false);
		correctDirectionAndLane ();
	}

	void correctDirectionAndLane()
	{
		getLane ();
		// In two-way mode, lanes whose enum value is below 2 are turned 180 degrees and given
		// yInput -1. The other lanes face forward.
		if (gameMode == GameModes.twoWay) 
		{
			if ((int)lanePosition < 2) 
			{
				playerDirection = 180;
				yInput = -1f;
			} 
			else 
			{
				playerDirection = 0;
				yInput = 1;
			}
			
		} 
		else 
		{
			playerDirection = 0;
			yInput = 1;
		}
		xInput = 0;
		getLane();
	}

	public void OnDisable()
	{
	}

	public void OnCollisionStay (Collision collision)
	{
		// Touching another AI car recycles this car only while it is more than 160 units ahead of
		// the player.
		if (collision.collider.tag == "AICollider" && distanceFromPlayer > 160f) 
		{
			RecycleSelf ();
		}
		if (collision.collider.tag == "AICollider" && distanceFromPlayer > 160f) 
		{
				RecycleSelf ();
		}
	}

	public void OnEnable()
	{
		// On the first activation this runs before Start. instantiatePointsX comes from Awake, so
		// lane detection already works here.
		correctDirectionAndLane ();
		ySpeed = yOriginalSpeed;
		targetLane = lanePosition;
		reportedClose = false;
	}
	/// <summary>
	/// If x is not within 0.2 of any lane centre, lanePosition keeps its previous value, which may
	/// be left over from an earlier use of the pooled object.
	/// </summary>
	void getLane()
	{
		if (checkIfAround(instantiatePointsX[0]))
			lanePosition = LanePositionType.leftMost;
		else if(checkIfAround(instantiatePointsX[1]))
			lanePosition = LanePositionType.left;
		else if(checkIfAround(instantiatePointsX[2]))
			lanePosition = LanePositionType.right;
		else if(checkIfAround(instantiatePointsX[3]))
			lanePosition = LanePositionType.rightMost;
	}
	bool checkIfAround(float point)
	{
		float margin = 0.2f;
		// For example, a car at x 1.85 counts as being at a lane centre of 2.0, because 0.15 is
		// less than the 0.2 margin.
		if(transform.position.x == point || Mathf.Abs(transform.position.x - point) < margin)
			return true;
		return false;
	}
	/// <summary>
	/// Moves one lane inward: leftMost goes to left, left to right, right to left, rightMost to
	/// right. xInput is set toward the target and the indicator on that side is lit. If the lane is
	/// unknown, nothing changes.
	/// </summary>
	void changeLane(){
		getLane ();
		targetLane = lanePosition;
		if (lanePosition == LanePositionType.left) 
		{
			xInput = 1f;
			targetLane = LanePositionType.right;
			rightLight.SetActive (true);
			changingLane = true;
		} 
		else if (lanePosition == LanePositionType.leftMost)
		{
			xInput = 1f;
			targetLane = LanePositionType.left;
			rightLight.SetActive (true);
			changingLane = true;
		}
		else if (lanePosition == LanePositionType.right)
		{
			xInput = -1f;
			targetLane = LanePositionType.left;
			leftLight.SetActive (true);
			changingLane = true;
		}
		else if (lanePosition == LanePositionType.rightMost)
		{
			xInput = -1f;
			targetLane = LanePositionType.right;
			leftLight.SetActive (true);
			changingLane = true;
		}
	}
	
	void changeLaneOneWay()
	{
		RaycastHit mainRayHit, rightRayHit, leftRayHit, rightForwardRayHit, leftForwardRayHit, rightBackRayHit, leftBackRayHit, rightForwardForwardRayHit, leftForwardForwardRayHit;
			Ray mainRay = new Ray (transform.position, Vector3.forward * 20);
			// Runs only outside two-way mode, when something lies 6 to 20 units straight ahead
			// along world forward and no lane change is already under way.
			if (gameMode != GameModes.twoWay && Physics.Raycast (mainRay, out mainRayHit, 20f) && (mainRayHit.distance) < 20f && mainRayHit.distance > 6f && changingLane == false) 
			{
				getLane(); 
				if (lanePosition == LanePositionType.left || lanePosition == LanePositionType.leftMost) 
				{

					Ray rightRay = new Ray (transform.position, Vector3.right * 10);
					Ray rightForwardRay = new Ray (transform.position + transform.forward * 3, rightForward * 10);
					Ray rightForwardForwardRay = new Ray (transform.position + transform.forward * -3, rightForwardForward * 10);
					Ray rightBackRay = new Ray (transform.position + transform.forward * -3, rightBack * 10); 

					// The single & evaluates all four raycasts. The car slows to yBreakSpeed and
					// changes lane only when none of them hits anything within 10 units (15 for
					// the rear-angled ray).
					if ( !Physics.Raycast (rightRay, out rightRayHit, 10f)  &
					    	!Physics.Raycast (rightForwardRay, out rightForwardRayHit, 10f) &
					    	!Physics.Raycast (rightBackRay, out rightBackRayHit, 10f) &
						    !Physics.Raycast (rightForwardForwardRay, out rightForwardForwardRayHit, 15f) 			    
					    ) 
					{
						ySpeed = yBreakSpeed;
						changeLane ();
					}
				}
				else if ((lanePosition == LanePositionType.right || lanePosition == LanePositionType.rightMost)) 
				{
					Ray leftRay = new Ray (transform.position, Vector3.left * 10);
					Ray leftForwardRay = new Ray (transform.position + transform.forward * 3, leftForward * 10);
					Ray leftForwardForwardRay = new Ray (transform.position + transform.forward * -3, leftForwardForward * 10);
					Ray leftBackRay = new Ray (transform.position + transform.forward * -3, leftBack * 10);
					if (!Physics.Raycast (leftRay, out leftRayHit, 10f) &
					    !Physics.Raycast (leftForwardRay, out leftForwardRayHit, 10f) &
					    !Physics.Raycast (leftBackRay, out leftBackRayHit, 10f) &
					    !Physics.Raycast (leftForwardForwardRay, out leftForwardForwardRayHit, 15f)
					    ) 
					{
						ySpeed = yBreakSpeed;
						changeLane ();
					}
				}
			}
	}
	void rayCastTest()
	{
		RaycastHit mainRayHit;
		
		Ray mainRay = new Ray (transform.position, Vector3.forward * 20);

		// If an AI car is ahead, this car copies its speed at any distance within 20. If the
		// player is ahead, it stops within 5 units and otherwise brakes. If nothing is hit, it
		// goes back to normal speed. A hit on any other tag leaves ySpeed unchanged. This runs
		// after changeLaneOneWay, so it can override the braking speed set there.
		if ( Physics.Raycast (mainRay, out mainRayHit, 20f) ) 
		{
			if (mainRayHit.collider.gameObject.tag == "AICollider") 
			{
				Debug.DrawLine(mainRay.origin, mainRayHit.point);
				distanceFromOtherCar = mainRayHit.distance;
				if (mainRayHit.distance < 20f && mainRayHit.distance > 6f) 
				{
					// The hit collider's root object must carry an AIController, otherwise
					// GetComponent returns null and this line throws.
					ySpeed = mainRayHit.collider.transform.root.gameObject.GetComponent<AIController> ().ySpeed;
				}
				else if (mainRayHit.distance <= 6f) 
				{
					ySpeed = mainRayHit.collider.transform.root.gameObject.GetComponent<AIController> ().ySpeed; 
				}
			}
			if (mainRayHit.collider.gameObject.tag == "PlayerCollider") 
			{
				if (mainRayHit.distance < 5f) 
				{
					ySpeed = 0;
				} else 
				{
					ySpeed = yBreakSpeed;
				}
			}
		}
		else
		{
			ySpeed = yNormalSpeed;
			distanceFromOtherCar = Mathf.Infinity;
		}
	}
	IEnumerator FickerLights()
	{
		// Toggles the indicator on the side of xInput every 0.3 seconds until changingLane turns
		// false. Update then switches both lights off.
		while (changingLane) 
		{
			if (xInput < 0) 
			{
				leftLight.SetActive(!leftLight.activeInHierarchy);
			}
			else if (xInput > 0)
			{
				rightLight.SetActive(!rightLight.activeInHierarchy);
			}
			yield return new WaitForSeconds(0.3f);
		}		
	}
	// Update is called once per frame
	void Update () 
	{
		playerPosition = playerObj.transform.position.z;
		distanceFromPlayer = transform.position.z - playerPosition;
		distanceFromPlayerX = Mathf.Abs(transform.position.x - playerObj.transform.position.x);
		checkIfPlayerIsClose ();
		// The car is recycled once it is more than 220 units ahead of the player or more than 20
		// units behind.
		if (distanceFromPlayer > 220f || distanceFromPlayer < -20f) 
		{
			RecycleSelf ();
		}
		if (gameMode != GameModes.twoWay) 
		{
				changeLaneOneWay();
		}
		// flickeringLghts makes sure only one blinking coroutine is started per lane change. It is
		// not started while the object is inactive.
		if (changingLane && flickeringLghts == false) 
		{
			flickeringLghts = true;
			if (gameObject.activeInHierarchy) 
			{
				StartCoroutine ("FickerLights");
			}
		}
		// getLane runs later in this same Update. Because of that, arriving in the target lane is
		// detected one frame after the lane reading changes.
		if (targetLane == lanePosition && changingLane) 
		{
			xInput = 0;
			changingLane = false;
			flickeringLghts = false;
			leftLight.SetActive (false);
			rightLight.SetActive (false);
		}
		getLane ();
		rayCastTest ();
		// In two-way oncoming lanes yInput is -1, so yMove is negative.
		xMove = xInput * xSpeed;
		yMove = yInput * ySpeed;			
		Speed = rigidbody.velocity.magnitude;
	}
	void checkIfPlayerIsClose()
	{
		// The near-pass window uses strict bounds on both axes, taken from the inspector arrays.
		// reportedClose limits the message to once per activation, and OnEnable resets it.
		if (distanceFromPlayerX > xDistanceFromCar [0] && distanceFromPlayerX < xDistanceFromCar [1]
		    && distanceFromPlayer > zDistanceFromCar [0] && distanceFromPlayer < zDistanceFromCar [1]
		    && reportedClose == false) 
		{
			playerObj.SendMessage ("closeCrossHandler");
			reportedClose = true;
		} 
	}
	void FixedUpdate()
	{
		Control ();
	}
	private void Control()
	{
		// Velocity is replaced every physics step. Vertical velocity is 0, y is pinned to
		// yPosition, and x is clamped between the outermost lane centres. Example: with an x
		// velocity of 3 and tilt 2, the heading gains 6 degrees.
		rigidbody.velocity = new Vector3 (xMove, 0, yMove);
		float tilt1 = rigidbody.velocity.x * tilt;
		rigidbody.rotation = Quaternion.Euler (0, tilt1+ playerDirection, 0);
		rigidbody.position = new Vector3 (Mathf.Clamp (rigidbody.position.x, xMin, xMax), yPosition, rigidbody.position.z);

	}
	public void RecycleSelf()
	{
		gameObject.Recycle ();
	}
}
