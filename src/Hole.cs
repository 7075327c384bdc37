/*
 * Marks a hole. At Start it casts a ray forward up to 500 units against layer mask 256. On a hit
 * it adds a trigger sphere of radius 0.25 at the hit point. ShowHeart renders the heart and starts
 * a spinning, bobbing coroutine. HideHeart only stops rendering, which Heart checks before
 * allowing a pickup.
 */
using System.Collections;
using UnityEngine;

public class Hole : MonoBehaviour
{
	
	public Projector projector;
	public SphereCollider sc;
	
	public Material mat;
	
	public Heart heart;

	private Ray ray;
	private RaycastHit hit;
	
	public void Start ()
	{
		
		CreateCollider();
	
	}
	
	public void ShowHeart ()
	{
		Debug.LogError ("SHOW HEART");
		
		heart.gameObject.renderer.enabled = true;
		
		StartCoroutine (RotateHeart());
		
	}
	
	public void HideHeart ()
	{
		heart.gameObject.renderer.enabled = false;
	}
	
	IEnumerator RotateHeart ()
	{
		
		// Bobbing is measured from the start z, so the heart moves between where it was placed
		// and 0.15 behind it.
		float origin = heart.transform.localPosition.z;
		
		// A Heart destroys itself when picked up, and the destroyed object compares equal to null,
		// which ends the loop.
		while (heart != null) {
			
			// The wait resumes at most about once per frame, so the spin speed follows the frame
			// rate.
			yield return new WaitForSeconds (0.01f);
			
			if (heart != null) {
				heart.transform.Rotate (0, 0, 1, Space.Self);
				// For example, at Time.time 0.4 the PingPong value is 0.1, so z is origin minus
				// 0.1.
				heart.transform.localPosition = new Vector3 (heart.transform.localPosition.x, heart.transform.localPosition.y, origin - Mathf.PingPong (Time.time * 0.25f, 0.15f));
			}
			
		}
		
	}
	
	
	
	private void CreateCollider ()
	{
	
		ray = new Ray (transform.position, transform.forward);
		
		if (Physics.Raycast (ray, out hit, 500, 256)) {
			
			sc = gameObject.AddComponent<SphereCollider>();
			sc.isTrigger = true;
			// The collider center is in local space, so the world hit point is converted first.
			sc.center = transform.InverseTransformPoint(hit.point);
			sc.radius = 0.25f;
	
		}
		
		
	}


}
