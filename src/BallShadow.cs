/*
 * Keeps this object under the ball in x and z, with its own height, in each LateUpdate while
 * playing. Assigning PinkBall turns on the projector and snaps the position. A state-change
 * handler added in Start turns the projector off on GAMEOVER.
 */
using UnityEngine;

public class BallShadow : MonoBehaviour {

	private static BallShadow instance;
	public Projector projector;
	
	private Transform pinkBall;
	
	public static BallShadow Instance {
		get {
			return instance;
		}
		set {
			instance = value;
		}
	}
	
	public Transform PinkBall {
		get {
			return pinkBall;
		}
		set {
			pinkBall = value;
			projector.enabled = true;
			transform.position = new Vector3(pinkBall.position.x, transform.position.y, pinkBall.position.z);
		}
	}
	
	// Use this for initialization
	public void Awake() {
		instance = this;
	}
	
	public void Start () {
		GameStateManager.Instance.OnGameStateChangeEvent += delegate(GameStates gameState, GameStates lastGameState) {
			if(gameState == GameStates.GAMEOVER) {
				projector.enabled = false;
			}
		};
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if(GameStateManager.Instance.GameState != GameStates.PLAYING) return;
		if(pinkBall == null) return;
		
		transform.position = new Vector3(pinkBall.position.x, transform.position.y, pinkBall.position.z);
	}
}
