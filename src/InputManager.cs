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
