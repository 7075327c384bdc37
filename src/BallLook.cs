/*
 * Keeps this object at the ball's z and turns it to face the ball in each LateUpdate while
 * playing. Ball.Init assigns the ball through PinkBall.
 */
using UnityEngine;

public class BallLook : MonoBehaviour {

	private static BallLook instance;
	
	private Transform pinkBall;
	float x, z;
	
	
	public static BallLook Instance {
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
			// z is copied only here, when the ball is assigned.
			transform.position = new Vector3(transform.position.x, transform.position.y, pinkBall.position.z);
		}
	}
	
	// Use this for initialization
	public void Awake() {
		instance = this;
	}
	
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void LateUpdate () {
		if(GameStateManager.Instance.GameState != GameStates.PLAYING) return;
		if(BallShadow.Instance.PinkBall == null) return;
		transform.LookAt(PinkBall.position);
	}
}
