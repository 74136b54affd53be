/*
 * Feeds touch steering into the player car. Start caches the Player-tagged car's
 * PlayerControllerCar and the GameManager's control choice, and Update retries the car lookup
 * until a Player exists. Under touch control, Update writes the x of analogController's direction
 * into the car's inputHorizontal each frame, and OnGUI draws that control.
 */
using UnityEngine;

public class TouchController : MonoBehaviour
{
	public bool analogLeftPressed;
	public bool analogRightPressed;
	public float inputHorizontal;
	public PlayerControllerCar playerControllerScript;
	public GameControls gC;
	public TouchScreenVal analogController ;
	public float x;
	// Use this for initialization
	public	void Start () {
		if(GameObject.FindGameObjectWithTag("Player")!=null)
		{
			playerControllerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControllerCar>();
		}
		if(GameObject.Find("GameManager")!=null)
		{
			// gC is read only here, so a later change on GameManager is not seen by this
			// component.
			gC=GameObject.Find("GameManager").GetComponent<GameManager>().GameControl;
		}
	
	}
	
	// Update is called once per frame
	public void Update () {
		if(playerControllerScript == null)
		{
			if(GameObject.FindGameObjectWithTag("Player")==null)
			{
				return;
			}
			playerControllerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControllerCar>();
		}

		if(gC==GameControls.touch)
		{
			x = analogController.OnTouchDirection(false).x;
			playerControllerScript.inputHorizontal = x;
		}
	}
	public void OnGUI()
	{
		if(gC == GameControls.touch)
		{
			analogController.Draw();
		}
	}

	public void AnalogInputHorizontalLeft( bool pressed )
	{

		if( pressed )
		{
			analogLeftPressed = true;
		}
		else
		{
			analogLeftPressed = false;
		}
	
	}

	public void AnalogInputHorizontalRight( bool pressed )
	{
		if( pressed )
		{
			analogRightPressed = true;
		}
		else
		{
			analogRightPressed = false;
		}
		
	}
	
	void analogInputLeftRight( )
	{	
		// With neither side pressed, the value snaps straight to 0 rather than easing back.
		if( !analogRightPressed && !analogLeftPressed )
		{ 
			// return to normal position.

			inputHorizontal = 0;
		}
		
		else if( analogLeftPressed && inputHorizontal > -1.0f )
		{
			
			// The bound is checked before the step, so from 0 seven calls end near -1.05, not
			// exactly -1.
			inputHorizontal -= 0.15f;
		}
		
		else
			
			if( analogRightPressed && inputHorizontal < 1.0f )
		{
			
			inputHorizontal += 0.15f;
		}
	}
}
