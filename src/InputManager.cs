using UnityEngine;

public delegate void TouchesReceived();
/// <summary>
/// The down and up handlers also get the raycast hit. The move and stationary handlers get only the
/// position and finger id.
/// </summary>
public delegate void FingerDown(Vector3 value, int fingerID, RaycastHit hitObject);
public delegate void FingerMove(Vector3 value, int fingerID);
public delegate void FingerUp(Vector3 value, int fingerID, RaycastHit hitObject);
public delegate void FingerStationary(Vector3 value, int fingerID);

/// <summary>
/// Raises FingerDownEvent for each press, with its screen position, finger id and the raycast hit under it.
/// </summary>
public class InputManager : MonoBehaviour
{
	private static InputManager instance;
	
	public event FingerDown FingerDownEvent;
	
	public static InputManager Instance
	{
		get { return instance; }
		set { instance = value; }
	}
	
	public void Awake()
	{
		instance = this;
	}
	
	public void Update()
	{
		if(!Input.GetMouseButtonDown(0) || FingerDownEvent == null) return;
		
		RaycastHit hit;
		Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit);
		FingerDownEvent(Input.mousePosition, 0, hit);
	}
}
