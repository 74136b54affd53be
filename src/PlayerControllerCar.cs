/*
 * Drives a player car: each frame Update turns tilt, touch or keyboard input into sideways and
 * forward movement values, and FixedUpdate writes them into the rigidbody. Steering collects in
 * inputHorizontal, from the accelerometer, the AnalogInput methods or the Horizontal axis. Forward
 * speed ySpeed switches between normal, boost and brake values, set by touches in the bottom
 * quarter of the screen or by speedButton and breakButton. Update also records the measured speed
 * and the distance travelled, and spins the wheels to match.
 */
using UnityEngine;

public class PlayerControllerCar : MonoBehaviour {

	public float xSpeed;
	public float ySpeed;
	public float yBootSpeed;
	public float yNomalSpeed;
	public float yBreakSpeed;
	public float tilt;
	public float xMin, xMax;
	public float xInput;
	public float yInput;
	public float xMove;
	public float yMove;
	public float inputHorizontal;
	
	public bool testingOnPC;
	public bool tiltControlsOn;
	
	//velocity
	public float Speed;
	public Transform wheelFLTrans;
	public Transform wheelFRTrans;
	public Transform wheelRLTrans;
	public Transform wheelRRTrans;
	
	public GameControls GameControl;
	public float newSpeed;
	public float oldSpeed;
	public bool isBreaked = false;
	
	public bool fixedTouchAcce;
	public float distanceTraveled;
	public int closePasses;
	
	public enum GameControls{
		
		tilt, touch
	}
	
	
	/// <summary>
	/// Whatever ySpeed holds here becomes the normal speed, and brake is half of it, so a ySpeed of
	/// 20 gives a brake speed of 10. testingOnPC is forced false, so the keyboard paths run only if
	/// it is set again later.
	/// </summary>
	public void Start(){
		
		
		testingOnPC = false;
		yNomalSpeed = ySpeed;
		yBreakSpeed = yNomalSpeed / 2;
		
	}
	
	void OnEnable(){
		
		// Tilt is on unless the stored choice is exactly 1; a missing pref gives 0, which means
		// tilt.
		tiltControlsOn= PlayerPrefManger.GetIntPref(Constants.SELECTED_CONTROLS_KEY,0) != 1;
		
	}
	
	void RotateWheel(){
		// Each wheel turns Speed*50*deltaTime degrees about its local x axis, so Speed 10 at a
		// deltaTime of 0.02 gives 10 degrees per frame.
		wheelFLTrans.Rotate(Speed*50*Time.deltaTime,0,0);
		wheelFRTrans.Rotate(Speed*50*Time.deltaTime,0,0);
		wheelRLTrans.Rotate(Speed*50*Time.deltaTime,0,0);
		wheelRRTrans.Rotate(Speed*50*Time.deltaTime,0,0);
	}
	
	
	void Update(){
		
		HorizontalControl();
		
		if(!testingOnPC){
			if(tiltControlsOn){
				TouchSpeedTilt();
			}
			else{
				TouchSpeedTouch();
			}
		}
		
		
		//player move and rotate
		xInput = inputHorizontal;
	
		if(!testingOnPC){
			// On device the car always drives forward, so yMove equals ySpeed.
			yInput = 1;
		}
		else{
			yInput = Input.GetAxis("Vertical");
		}
		
		xMove = xInput * xSpeed ;
		yMove = yInput * ySpeed ;
		
		// This is the speed from the velocity set in the last FixedUpdate.
		Speed= rigidbody.velocity.magnitude;
		distanceTraveled += Speed * Time.deltaTime;
		
		RotateWheel();
		
		
	}
	
	/// <summary>
	/// Boost is refused while the brake is held, and releasing this button sets normal speed
	/// whatever the brake state.
	/// </summary>
	public void speedButton(bool flag){
		
		if(flag && !isBreaked){
			ySpeed=yBootSpeed;
		}else{
			ySpeed=yNomalSpeed;
		}
	}
	
	public void breakButton(bool flag){
		
		if(flag){
			isBreaked = true;
			ySpeed=yBreakSpeed;
		}else{
			isBreaked = false;
			ySpeed=yNomalSpeed;
			
		}
		
	}
	/// <summary>
	/// Only a first touch with y inside the bottom quarter counts: x past three quarters of the
	/// width boosts, and x between half and three quarters brakes. With no touch the speed returns
	/// to normal, but a touch elsewhere leaves ySpeed unchanged.
	/// </summary>
	void TouchSpeedTouch(){
		
		if (Input.touchCount == 1) {

			if(Input.GetTouch(0).position.y > 0 && Input.GetTouch(0).position.y < Screen.height/4){
				if(Input.GetTouch(0).position.x > Screen.width * 3/4 ){
					ySpeed = yBootSpeed ;
				}
				
			}
			
			if(Input.GetTouch(0).position.y > 0 && Input.GetTouch(0).position.y < Screen.height/4){
				if(Input.GetTouch(0).position.x > Screen.width /2  && Input.GetTouch(0).position.x < Screen.width * 3/4){
					ySpeed = yBreakSpeed ;
				}
				
			}
			
			
		} else if (Input.touchCount > 1) {
			
			if(Input.GetTouch(0).position.y > 0 && Input.GetTouch(0).position.y < Screen.height/4){
				if(Input.GetTouch(0).position.x > Screen.width * 3/4 ){
					ySpeed = yBootSpeed ;
					// A second touch is checked for braking only while the first touch is
					// boosting.
					if(Input.GetTouch(1).position.y > 0 && Input.GetTouch(1).position.y < Screen.height/4){
						if(Input.GetTouch(1).position.x > Screen.width /2  && Input.GetTouch(1).position.x < Screen.width * 3/4){
							ySpeed = yBreakSpeed ;
						}
						
					}
				}
				
			}
			
			if(Input.GetTouch(0).position.y > 0 && Input.GetTouch(0).position.y < Screen.height/4){
				if(Input.GetTouch(0).position.x > Screen.width /2  && Input.GetTouch(0).position.x < Screen.width * 3/4){
					ySpeed = yBreakSpeed ;
				}
				
			}
			
			
	                
		} else {
			ySpeed = yNomalSpeed ;
		}
		
	}
	
	/// <summary>
	/// Bottom-quarter touches on the right half boost and on the left half brake. oldSpeed and
	/// newSpeed keep ySpeed from before and after each change.
	/// </summary>
	void TouchSpeedTilt(){
		
		if (Input.touchCount == 1) {

			if(Input.GetTouch(0).position.y > 0 && Input.GetTouch(0).position.y < Screen.height/4){
				if(Input.GetTouch(0).position.x > Screen.width /2){
					oldSpeed = ySpeed ;
					ySpeed = yBootSpeed ;
					newSpeed = ySpeed ;
				}
				
			}
			
			if(Input.GetTouch(0).position.y > 0 && Input.GetTouch(0).position.y < Screen.height/4){
				if(Input.GetTouch(0).position.x < Screen.width /2){
					oldSpeed = ySpeed ;
					ySpeed = yBreakSpeed ;
					newSpeed = ySpeed ;
				}
				
			}
			
			
		} else if (Input.touchCount > 1) {
			
			
			if(Input.GetTouch(0).position.y > 0 && Input.GetTouch(0).position.y < Screen.height/4){
				if(Input.GetTouch(0).position.x > Screen.width /2){
					oldSpeed = ySpeed ;
					ySpeed = yBootSpeed ;
					newSpeed = ySpeed ;
					
					if(Input.GetTouch(1).position.y > 0 && Input.GetTouch(1).position.y < Screen.height/4){
						if(Input.GetTouch(1).position.x < Screen.width /2){
							oldSpeed = ySpeed ;
							ySpeed = yBreakSpeed ;
							newSpeed = ySpeed ;
						}
						
					}
				}
				
			}
			
			if(Input.GetTouch(0).position.y > 0 && Input.GetTouch(0).position.y < Screen.height/4){
				if(Input.GetTouch(0).position.x < Screen.width /2){
					oldSpeed = ySpeed ;
					ySpeed = yBreakSpeed ;
					newSpeed = ySpeed ;
				}
				
			}
			
		} else {
			ySpeed = yNomalSpeed ;
		}
		
	}
	
	public void AnalogInputHorizontalLeft(bool pressed){
		if (pressed) {
			// Each call while pressed moves 0.6 further, so repeated calls add up with no clamp;
			// the clamp runs only in tilt mode.
			inputHorizontal -= 0.6f;
		}else{
			inputHorizontal = 0;
		}
	}

	public void AnalogInputHorizontalRight(bool pressed){
		if (pressed) {
			inputHorizontal += 0.6f;
		}else{
			inputHorizontal = 0;
		}
	}

	void HorizontalControl(){
		if(!testingOnPC){
			if(tiltControlsOn){
				
				// Tilt is scaled by 3, so 0.2 gives 0.6 and 0.5 gives 1.5, which is then clamped
				// to 1.
				if(Input.acceleration.x > 0 && inputHorizontal < 1){
					inputHorizontal = Input.acceleration.x *3;
				}
				
				if(Input.acceleration.x < 0 && inputHorizontal > - 1){
					inputHorizontal = Input.acceleration.x *3;
				}
				
				if(inputHorizontal > 1)
					inputHorizontal = 1;
				
				if(inputHorizontal < -1)
					inputHorizontal = -1;
				
			}
		}else{
			inputHorizontal=Input.GetAxis("Horizontal");
		}
	}


	
	void closeCrossHandler(){
		closePasses++;
	}

	void FixedUpdate(){
		Control ();
	}
	
	void Control()
	{
		//Force
		rigidbody.velocity = new Vector3(xMove, 0,yMove );
		
		// Yaw follows sideways speed: with xMove 5 and tilt 2 the car turns 10 degrees.
		float tmpTilt = rigidbody.velocity.x  * tilt;
		rigidbody.rotation = Quaternion.Euler(0, tmpTilt, 0f);

		// Only x is held inside xMin to xMax.
		rigidbody.position = new Vector3
		(
			Mathf.Clamp(rigidbody.position.x, xMin, xMax), 
			rigidbody.position.y, 
			rigidbody.position.z
		);
	}
	
	
}
