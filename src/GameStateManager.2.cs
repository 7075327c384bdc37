using UnityEngine;

public enum GameStates {  MENU, PLAYING, PAUSED, GAMEOVER, YOUWIN, INIT, LOADING_LEVEL, UNPAUSED, REVIVE, SHOW_REVIVE_MENU }
public enum BallColors{ PINK, GREENY, LIMEY, CRUSH, CHERRY, BLUE, BLACKY, VOLLEYBALL, BASKETBALL, SOCCER, GOLF, BEACHBALL,STERLING,GOLD}
/// <summary>
/// Matches BallColors name for name and in order, so the numeric values line up.
/// </summary>
public enum RampColors{ PINK, GREENY, LIMEY, CRUSH, CHERRY, BLUE, BLACKY, VOLLEYBALL, BASKETBALL, SOCCER, GOLF, BEACHBALL,STERLING,GOLD}
/// <summary>
/// The new state comes first, then the previous one.
/// </summary>
public delegate void OnGameStateChange( GameStates gameState, GameStates lastGameState );
public delegate void OnScoreUpdated(int score);
