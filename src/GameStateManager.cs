/*
 * Holds the shared game state and mode behind a static Instance that Awake assigns. Setting
 * GameState to a new value stores the old one in lastGameState and then raises
 * OnGameStateChangeEvent with both values.
 */
using UnityEngine;

public enum GameStates {  MENU, PLAYING, PAUSED, GAMEOVER, YOUWIN, INIT, LOADING_LEVEL, UNPAUSED, REVIVE, SHOW_REVIVE_MENU }
public enum BallColors{ PINK, GREENY, LIMEY, CRUSH, CHERRY, BLUE, BLACKY, VOLLEYBALL, BASKETBALL, SOCCER, GOLF, BEACHBALL,STERLING,GOLD}
public enum RampColors{ PINK, GREENY, LIMEY, CRUSH, CHERRY, BLUE, BLACKY, VOLLEYBALL, BASKETBALL, SOCCER, GOLF, BEACHBALL,STERLING,GOLD}
public delegate void OnGameStateChange( GameStates gameState, GameStates lastGameState );


public class GameStateManager : MonoBehaviour
{

	private static GameStateManager instance;

	public GameStates lastGameState;
	private GameStates gameState;

	private GameModes gameMode;
	
	public event OnGameStateChange OnGameStateChangeEvent;
	
	public static GameStateManager Instance
	{
		get { return instance; }
		set { instance = value; }
	}

	public GameStates GameState
	{
		get { return gameState; }
		set { 
			// Assigning the current value again changes nothing and raises no event.
			if(gameState == value) return;
			
			// The previous state is saved before overwriting, so going from PLAYING to PAUSED
			// notifies listeners with (PAUSED, PLAYING).
			lastGameState = gameState;
			gameState = value;
			
			Debug.Log("GAME STATE MANAGER ABOUT TO SEND NEW EVENT: " + value + ", null? " + (OnGameStateChangeEvent == null));
			
			// The event is null while nobody has subscribed.
			if(OnGameStateChangeEvent != null)
			{
				OnGameStateChangeEvent(gameState, lastGameState);
			}
		}
	}
	
	public GameModes GameMode
	{
		get { return gameMode; }
		set { gameMode = value; }
	}
	
	public void Awake()
	{
		instance = this;
	}
	
}
