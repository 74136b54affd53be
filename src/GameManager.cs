/*
 * Holds the game mode, state and controls, and publishes them through a static Instance that Awake
 * sets.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
	public static GameManager Instance;
	public GameModes GameMode;
	public GameStateTypes GameStatus;
	public GameControls GameControl;

	void Awake()
	{
		Instance = this;
	}
}
