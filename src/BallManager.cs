/*
 * Singleton that owns the spawned balls. CreateBall spawns one, and PauseBalls and JumpBalls act
 * on the whole list. Destroyed balls compare equal to null in Unity, so both methods prune them
 * first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BallManager : MonoBehaviour {
	
	private static BallManager instance;
	
	public List<Ball> ballList;
	
	public static BallManager Instance {
		get {
			return instance;
		}
		set {
			instance = value;
		}
	}
		
	// Use this for initialization
	public void Awake() {
		instance = this;
		ballList = new List<Ball>();
	}
	
	public void Start () {

	}
	
	public Ball GetCurrentBall() {
		// Throws if no ball has been created yet.
		return ballList[0];
	}
	
	public void PauseBalls() {
		Debug.Log ("PAUSE BALLS:  " + ballList.Count);
		// Removes balls destroyed by Ball.OnTriggerEnter.
		ballList.RemoveAll(t => t == null);
		foreach(Ball b in ballList) {
			if(b == null) continue;
			// A kinematic rigidbody ignores physics, which freezes the ball while paused. Any
			// other state gives the ball back to physics.
			if(GameStateManager.Instance.GameState == GameStates.PAUSED) {
				b.GetComponent<Rigidbody>().isKinematic = true;
			}
			else {
				b.GetComponent<Rigidbody>().isKinematic = false;
			}
		}
	}

	public void JumpBalls() {
		ballList.RemoveAll(t => t == null);
		foreach(Ball b in ballList) {
			if(b == null) continue;
			Debug.Log ("SHOULD JUMP BALL: " + b.gameObject.name);
			b.CheckForJump();
		}
	}
	
	/// <summary>
	/// Loads the prefab named for the color, for example STERLING loads Chrome, and places it at
	/// the launch point. It then sets ballColor before Init, because Init switches on ballColor.
	/// Last, it registers the ball.
	/// </summary>
	public void CreateBall(BallColors color) {
		
		GameObject go = null;
		
		switch(color) {
			case BallColors.PINK:
			go = Instantiate(Resources.Load("Pinky") as GameObject, GameEngine.Instance.launchPoint.transform.position, Quaternion.identity) as GameObject;
			break;
			
			case BallColors.BLUE:
			go = Instantiate(Resources.Load("Blue") as GameObject, GameEngine.Instance.launchPoint.transform.position, Quaternion.identity) as GameObject;
			
			break;
			
			case BallColors.GREENY:
			go = Instantiate(Resources.Load("Greeny") as GameObject, GameEngine.Instance.launchPoint.transform.position, Quaternion.identity) as GameObject;
			break;
			
			case BallColors.BLACKY:
			go = Instantiate(Resources.Load("Blacky") as GameObject, GameEngine.Instance.launchPoint.transform.position, Quaternion.identity) as GameObject;
			break;
			
			case BallColors.LIMEY:
			go = Instantiate(Resources.Load("Limey") as GameObject, GameEngine.Instance.launchPoint.transform.position, Quaternion.identity) as GameObject;
			break;
			
			case BallColors.CRUSH:
			go = Instantiate(Resources.Load("Crush") as GameObject, GameEngine.Instance.launchPoint.transform.position, Quaternion.identity) as GameObject;
			break;
			
			case BallColors.CHERRY:
			go = Instantiate(Resources.Load("Cherry") as GameObject, GameEngine.Instance.launchPoint.transform.position, Quaternion.identity) as GameObject;
			break;
			
			case BallColors.VOLLEYBALL:
			go = Instantiate(Resources.Load("Volleyball") as GameObject, GameEngine.Instance.launchPoint.transform.position, Quaternion.identity) as GameObject;
			break;
			
			case BallColors.BASKETBALL:
			go = Instantiate(Resources.Load("Basketball") as GameObject, GameEngine.Instance.launchPoint.transform.position, Quaternion.identity) as GameObject;
			break;
			
			case BallColors.SOCCER:
			go = Instantiate(Resources.Load("Soccer") as GameObject, GameEngine.Instance.launchPoint.transform.position, Quaternion.identity) as GameObject;
			break;
			
			case BallColors.GOLF:
			go = Instantiate(Resources.Load("Golf") as GameObject, GameEngine.Instance.launchPoint.transform.position, Quaternion.identity) as GameObject;
			break;
			
			case BallColors.BEACHBALL:
			go = Instantiate(Resources.Load("Beachball") as GameObject, GameEngine.Instance.launchPoint.transform.position, Quaternion.identity) as GameObject;
			break;
			
			case BallColors.STERLING:
			go = Instantiate(Resources.Load("Chrome") as GameObject, GameEngine.Instance.launchPoint.transform.position, Quaternion.identity) as GameObject;
			break;
			
			case BallColors.GOLD:
			go = Instantiate(Resources.Load("Gold") as GameObject, GameEngine.Instance.launchPoint.transform.position, Quaternion.identity) as GameObject;
			break;
			
		}
		
		// A color with no case leaves go null, and this line then throws.
		go.GetComponent<Ball>().ballColor = color;
		go.GetComponent<Ball>().Init();
		
		ballList.Add(go.GetComponent<Ball>());
		
	}
	
	
}
