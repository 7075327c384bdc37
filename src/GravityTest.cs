using UnityEngine;

public class GravityTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void  FixedUpdate () {
	
		// Copies the gravity vector straight into the Euler angles each physics step.
		transform.eulerAngles = Physics.gravity;
	
	}
}
