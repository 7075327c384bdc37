/*
 * Each physics step sets the Euler angles from normalized device acceleration.
 */
using UnityEngine;

public class RotationTest : MonoBehaviour
{
	public void Start()
	{
		
	}
	
	public void FixedUpdate ()
	{
		transform.eulerAngles = Input.acceleration.normalized;
	}
}
