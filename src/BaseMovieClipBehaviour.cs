/*
 * In Start, caches the MovieClipBehaviour on the same object and its movieClip.
 */
using UnityEngine;
using pumpkin.display;

public class BaseMovieClipBehaviour : MonoBehaviour {
	
	public MovieClipBehaviour behaviour;
	public MovieClip target;
	
	public void Start() {
		
		behaviour = GetComponent<MovieClipBehaviour>();
		target = behaviour.movieClip;

	}
}
