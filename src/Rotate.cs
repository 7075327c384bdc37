using UnityEngine;

public class Rotate : MonoBehaviour {
	public float rate = -0.5f;
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
		// Turns by rate degrees about Y every frame, so speed depends on frame rate.
		transform.Rotate (0, rate, 0);
	}
}
