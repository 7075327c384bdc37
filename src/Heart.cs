/*
 * A pickup: when an object tagged Pinky enters while the heart is rendered, it adds one revive
 * heart, refreshes the bar and destroys itself.
 */
using UnityEngine;

public class Heart : MonoBehaviour
{
	
	public SphereCollider collider;
	
	private void Start ()
	{
		this.collider = GetComponent<SphereCollider>();
	}
	
	public void OnTriggerEnter (Collider obj)
	{
		Debug.Log ("Heart hit the ball? " + obj.collider.gameObject.tag);
		
		if (obj.collider.gameObject.tag == "Pinky" && this.renderer.enabled == true) {
			HeartManager.Instance.AddToHearts (1);
			HeartBar.Instance.AddHeart ();
			Destroy (gameObject);
		}
		
	}

}
