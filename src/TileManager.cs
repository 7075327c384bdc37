/*
 * Declares a callback type for tile clicks, taking an int named currentIndex.
 */
using UnityEngine;

public delegate void OnTileClicked( int currentIndex );
