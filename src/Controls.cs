/*
 * Singleton that turns finger presses into ball jumps and holds the tilt calibration that Ball
 * reads.
 */
using UnityEngine;

public class Controls : MonoBehaviour {

	private static Controls instance;
    public Matrix4x4 calibrationMatrix;

	public bool iAdClick;
	
	public static Controls Instance {
		get {
			return instance;
		}
		set {
			instance = value;
		}
	}

	public void Awake() {
		instance = this;
	}
	
	// Use this for initialization
	public void Start () {
		InputManager.Instance.FingerDownEvent += (pos, fingerID, hitObject) => {
			// Ignores a press when Screen.height minus pos.y is below GameEngine.yPos.
			if(Screen.height - pos.y < GameEngine.Instance.yPos) {
				return;
			} 

			if(GameStateManager.Instance.GameState == GameStates.PLAYING)
				if(Time.time - GameEngine.Instance.startGameTime > .5f) Jump();
		};
	}
	
	public void Jump() {
		if(GameStateManager.Instance.GameState != GameStates.PLAYING || GameEngine.Instance.IsPaused) return;
		BallManager.Instance.JumpBalls();
	
	}

    /// <summary>
    /// Builds the rotation from (0,0,-1) to the given reading and stores its inverse. A tilt equal
    /// to that reading then maps back to (0,0,-1).
    /// </summary>
    public void SetCalibration(Vector3 value)
    {
        Quaternion deviceRotation = Quaternion.FromToRotation(new Vector3(0.0f, 0.0f, -1.0f), value);
        calibrationMatrix = Matrix4x4.TRS(Vector3.zero, deviceRotation, new Vector3(1, 1, 1)).inverse;
    }
}
