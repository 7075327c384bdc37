/*
 * Lists the game's modes, of which NORMAL is the only one.
 */
using UnityEngine;

public enum GameModes {  NORMAL }
