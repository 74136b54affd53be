using UnityEngine;

/// <summary>
/// Lanes are ordered left to right, with underlying values 0 to 3.
/// </summary>
public enum LanePositionType{leftMost,left,right,rightMost}
public enum GameStateTypes{mainMenu,constrolScreen,modeSelectScreen,gameRunning,gamePaused,gameOver,carCollided, storeScreen}
public enum GameControls{tilt,touch}

public enum GameModes{oneWay,twoWay,timeTrial,freeRide}
