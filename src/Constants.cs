/*
 * Declares the shared enums for lanes, game states, control schemes and modes, and the Constants
 * class with lane x positions, traffic tuning numbers and the SelectedControls key string.
 */
using UnityEngine;

public enum LanePositionType{leftMost,left,right,rightMost}
public enum GameStateTypes{mainMenu,constrolScreen,modeSelectScreen,gameRunning,gamePaused,gameOver,carCollided, storeScreen}
public enum GameControls{tilt,touch}

public enum GameModes{oneWay,twoWay,timeTrial,freeRide}

public class Constants
{
	/// <summary>
	/// The x of the four lanes, left to right.
	/// </summary>
	public static readonly float[] INSTANTIATEPOINTSX = {-4f, -1.33f, 1.33f, 4f};
	public const int GENERATE_TRAFFIC_AT_SPEED = 10;
	public const int MAX_AI_CARS_IN_GAME = 3;
	public const int DISTANCE_TO_INCREASE_CARS = 300;
	public const string SELECTED_CONTROLS_KEY = "SelectedControls";
}
