/*
 * Drives one playable ball. While playing and not jumping, FixedUpdate turns the calibrated device
 * tilt into sideways acceleration. CheckForJump fires an impulse and sets isJumping, and any
 * collision clears it. The CreateTrail coroutine drops trail pieces on layer-8 surfaces while the
 * ball is grounded. Entering a trigger tagged Hole ends the game when GetAltitude finds the ball
 * at the surface. Init must run first, because it creates jumpVector, which later methods aim at.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Ball : MonoBehaviour {
	public float jumpPower = 200.0f;
	public GameObject jumpVector;
	
	public GameObject innerBall;
	
	public BallColors ballColor;
	
	public float rate = 75.0f;
	
	Vector3 cal;
	float force;
	
	public bool yIs90;
	
	public float yValue;
	
	
	public List <float> jumps;
	private float avg;
	
	public bool isJumping;
	
	private float lastJumpTime = -1f;
	
	public int jumpCount = 0;
	
	Ray tRay;
	RaycastHit tHit;
	
	Trail lastTrail;
	
	Vector3 oAngles;
	Ray ray;
	RaycastHit hit;
	
	public void Init() {
		jumpVector = new GameObject("BallJumpVector");
		// Fixed x and y at the ball's z. The raycasts send rays from the ball away from this
		// point.
		jumpVector.transform.position = new Vector3(1.701328f, 1.5f , transform.position.z);
		BallShadow.Instance.PinkBall = transform;
		BallLook.Instance.PinkBall = transform;
		HoleManager.Instance.PinkBall = transform;
		
		switch(ballColor) {
			case BallColors.PINK:
			case BallColors.GREENY:
			case BallColors.LIMEY:
			case BallColors.CRUSH:
			case BallColors.CHERRY:
			case BallColors.BLUE:
			case BallColors.BLACKY:
			break;
			
			case BallColors.VOLLEYBALL:
			case BallColors.BASKETBALL:
			case BallColors.SOCCER:
			case BallColors.GOLF:
			case BallColors.BEACHBALL:
			case BallColors.STERLING:
			case BallColors.GOLD:
			break;
		}
	}
	
	public void FixedUpdate () {
		if(GameStateManager.Instance.GameState == GameStates.PLAYING) {
			if(!isJumping) {
				cal = Controls.Instance.calibrationMatrix.MultiplyVector (Input.acceleration);
				// Sideways acceleration is tilt x times 15 here, so cal.x 0.2 gives 3.
				force = (isJumping) ? cal.x * 7 : cal.x * 15;
				GetComponent<Rigidbody>().AddForce(Vector3.right * force, ForceMode.Acceleration);
			}
		}
		// Balls without an inner ball skip the spin.
		if(innerBall == null) return;
		transform.eulerAngles = Vector3.zero;
		transform.LookAt(jumpVector.transform.position, transform.up);
		yValue = transform.eulerAngles.y;
		// A yaw of 89 to 91 degrees reverses the spin direction below.
		yIs90 = (yValue >= 89 && yValue <= 91) ? true : false;
		// Spin per physics step is HoleManager.rate times rate; for example, 0.1 × 75 = 7.5
		// degrees.
		innerBall.transform.Rotate(0,(yIs90) ? -HoleManager.Instance.rate * rate : HoleManager.Instance.rate * rate,0,Space.Self);	
	}
	
	/// <summary>
	/// Adds the stored intervals and the time since the last jump, then always divides by 6. Five 1
	/// s intervals plus 1 s since the last jump give 1. Fewer stored intervals pull the result
	/// down.
	/// </summary>
	public float Avg { 
		get {
			float value = 0;
			foreach(float t in jumps) {
				value += t;
			}
			value += Time.time - lastJumpTime;
			return (value / 6);
		}
	}
	
	/// <summary>
	/// Every third jump raises HoleManager.rate by 0.005. The first jump records an interval of 0,
	/// and only the latest five intervals are kept.
	/// </summary>
	void AddJump() {
		jumpCount+=1;
		if(jumpCount % 3 == 0 && jumpCount > 0) {
			HoleManager.Instance.rate += 0.005f;
		}
		
		if(lastJumpTime == -1) lastJumpTime = Time.time;
		if(jumps.Count == 5) jumps.RemoveAt(0);
		jumps.Add (Time.time - lastJumpTime);
		lastJumpTime = Time.time;
	}
	
	/// <summary>
	/// Only a grounded ball jumps. The impulse goes along local z, then the rotation is reset.
	/// </summary>
	public void CheckForJump() {
		if(!isJumping) {
			SoundEngine.Instance.PlaySound(Sounds.JUMP, 0.5f);
			if(!innerBall)
				transform.LookAt(jumpVector.transform.position,transform.forward);
			isJumping = true;
			AddJump();
			// Clearing lastTrail makes the next trail piece start a new chain, rotated 90 degrees.
			lastTrail = null;
			GetComponent<Rigidbody>().AddRelativeForce(0,0,jumpPower,ForceMode.Impulse);
			transform.eulerAngles = Vector3.zero;
		}
	}
	
	/// <summary>
	/// Every 0.025 s while playing, places a trail piece where the layer-8 ray hits. Each piece
	/// faces the previous piece in the chain.
	/// </summary>
	public IEnumerator CreateTrail() {
		while(GameStateManager.Instance.GameState == GameStates.PLAYING) {
			if(!isJumping) {
				GameObject go = Instantiate(Resources.Load("TrailContainer") as GameObject, transform.position, Quaternion.identity) as GameObject;
				jumpVector.transform.LookAt(transform.position);
				tRay = new Ray(transform.position,jumpVector.transform.forward);
				if(Physics.Raycast(tRay, out tHit, 500.0f, 1 << 8)) {
					go.transform.position = tHit.point;
					go.transform.LookAt(transform);
				}
				Trail t = go.GetComponentInChildren<Trail>();
				if(lastTrail != null && lastTrail.transform != null) {
				t.transform.LookAt(lastTrail.transform, t.transform.up);
				}
				else {
					t.transform.Rotate(0,90,0,Space.Self);
				}
				lastTrail = t;
				t.Init();
			}
			yield return new WaitForSeconds(.025f);
		}
	}
	
	/// <summary>
	/// Returns the distance to the first layer-8 surface within 500 units along the ray, or -1 when
	/// nothing is hit.
	/// </summary>
	public float GetAltitude() {
		jumpVector.transform.LookAt(transform.position);
		ray = new Ray(transform.position, jumpVector.transform.forward);
		if(Physics.Raycast(ray, out hit, 500.0f, 1 << 8)) {
			return Vector3.Distance (hit.point, transform.position);
		}
		return -1;
	}
	
	
	public void OnTriggerEnter(Collider obj) {
		if(HoleManager.Instance.debug) return;
		Debug.Log ("BALL HIT A HOLE? " + obj.collider.gameObject.tag);
		if(obj.collider.gameObject.tag == "Hole") {
			// A result of -1 also passes this 0.17 test.
			if(GetAltitude() <= 0.17f) {
				GameEngine.Instance.GameOver();
				Destroy (jumpVector);
				Destroy (this.gameObject);
			}
		}
	}
	
	public void OnCollisionEnter(Collision collision) {
		// Any contact ends the jump, which turns tilt control and trail placement back on.
		isJumping = false;
	}

}
