/*
 * Scrolls two half-pipe ramp objects end to end as an endless track, and swaps their material and
 * the camera's clear mode for a chosen theme. Awake registers the singleton and finds both ramps
 * by scene name. Start measures the ramp length and places ramp_1 exactly one length beyond
 * ramp_0. After that, outside code calls DoFixedUpdate each step with a move amount. Whichever
 * ramp has passed far enough back is then moved to sit one length beyond the other.
 */
using UnityEngine;

public class RampManager : MonoBehaviour 
{
	/// <summary>
	/// Single instance, set in Awake; a later RampManager's Awake would overwrite it.
	/// </summary>
	private static RampManager instance;
	public static RampManager Instance { get{return instance;} set{instance = value;} }
	
	public GameObject ramp_0;
	public GameObject ramp_1;
	private Transform t0;
	private Transform t1;
	
	/// <summary>
	/// Set in Start to the world-space z extent of ramp_0's rendered bounds, so scale and rotation
	/// are included; this is the spacing between ramps.
	/// </summary>
	public float length;
	public Vector3 startingPos;

	public void Awake()
	{
		instance = this;
		// If either name is missing from the scene, Find returns null and the transform access in
		// Start throws.
		ramp_0 = GameObject.Find("HalfPipe_0");
		ramp_1 = GameObject.Find("HalfPipe_1");
	}
	
	public void Start()
	{
		t0 = ramp_0.transform;
		t1 = ramp_1.transform;
		
		MeshRenderer mr = ramp_0.GetComponent<MeshRenderer>();
		length = mr.bounds.size.z;
		
		// startingPos records ramp_0's position before any scrolling happens.
		startingPos = t0.position;		
		
		//assigning the next ramp in line
		t1.position = new Vector3(t0.position.x, t0.position.y, t0.position.z + length);
	}
	
	public void DoFixedUpdate(float rate)
	{
		// Translate defaults to local space, so the direction of travel follows each ramp's own
		// rotation, and the sign of rate decides which way it goes.
		t0.Translate(Vector3.forward*rate);
		t1.Translate(Vector3.forward*rate);
		
		// Example: with length 40, the threshold is -45; if ramp_0 is at z -46 and ramp_1 at -6,
		// ramp_0 moves to -6 + 40 = 34. Because of the else-if, at most one ramp is recycled per
		// call.
		if (t0.position.z < -(length + 5))
		{		
			//reset position
			t0.position = new Vector3(t0.position.x, t0.position.y, t1.position.z + length);

		} else if (t1.position.z < -(length + 5)) {
			// This is the same wrap as above, applied to ramp_1 and using ramp_0 as the anchor.
			t1.position = new Vector3(t1.position.x, t1.position.y, t0.position.z + length);
		} 
	}
	
	public void SetMaterial(RampColors color)
	{
		// Each case loads one material by Resources path and assigns it to both ramps. If a path
		// is not found, Load returns null and the as-cast leaves a null material. A RampColors
		// value with no case leaves the materials and the camera unchanged.
		switch (color) {
				
			case RampColors.PINK:
				ramp_0.renderer.material = Resources.Load("Materials/ramps/HalfPipeWhite") as Material;
				ramp_1.renderer.material = Resources.Load("Materials/ramps/HalfPipeWhite") as Material;
				
				// The plain-colour themes clear the camera to a solid colour.
				Camera.main.clearFlags = CameraClearFlags.SolidColor;
				break;
				
			case RampColors.BLUE: 
				ramp_0.renderer.material = Resources.Load("Materials/ramps/Blue") as Material;
				ramp_1.renderer.material = Resources.Load("Materials/ramps/Blue") as Material;
				
				Camera.main.clearFlags = CameraClearFlags.SolidColor;
				break;
				
			case RampColors.GREENY: 
				ramp_0.renderer.material = Resources.Load("Materials/ramps/Green") as Material;
				ramp_1.renderer.material = Resources.Load("Materials/ramps/Green") as Material;
				
				Camera.main.clearFlags = CameraClearFlags.SolidColor;
				break;
				
			case RampColors.BLACKY: 
				ramp_0.renderer.material = Resources.Load("Materials/ramps/Blacky") as Material;
				ramp_1.renderer.material = Resources.Load("Materials/ramps/Blacky") as Material;
				
				Camera.main.clearFlags = CameraClearFlags.SolidColor;
				break;
				
			case RampColors.LIMEY: 
				ramp_0.renderer.material = Resources.Load("Materials/ramps/Limey") as Material;
				ramp_1.renderer.material = Resources.Load("Materials/ramps/Limey") as Material;
				
				Camera.main.clearFlags = CameraClearFlags.SolidColor;
				break;
				
			case RampColors.CRUSH: 
				ramp_0.renderer.material = Resources.Load("Materials/ramps/Orange") as Material;
				ramp_1.renderer.material = Resources.Load("Materials/ramps/Orange") as Material;
				
				Camera.main.clearFlags = CameraClearFlags.SolidColor;
				break;
			case RampColors.CHERRY: 
				ramp_0.renderer.material = Resources.Load("Materials/ramps/Cherry") as Material;
				ramp_1.renderer.material = Resources.Load("Materials/ramps/Cherry") as Material;
				
				Camera.main.clearFlags = CameraClearFlags.SolidColor;
				break;
				
			case RampColors.VOLLEYBALL:
				ramp_0.renderer.material = Resources.Load("Materials/ramps/HalfPipeWood") as Material;
				ramp_1.renderer.material = Resources.Load("Materials/ramps/HalfPipeWood") as Material;
				
				// From here on, the textured themes clear to the skybox instead.
				Camera.main.clearFlags = CameraClearFlags.Skybox;
				break;
			case RampColors.BASKETBALL: 
				ramp_0.renderer.material = Resources.Load("Materials/ramps/HalfPipeStreetSingle") as Material;
				ramp_1.renderer.material = Resources.Load("Materials/ramps/HalfPipeStreetSingle") as Material;
				
				Camera.main.clearFlags = CameraClearFlags.Skybox;
				break;
			case RampColors.SOCCER: 
				ramp_0.renderer.material = Resources.Load("Materials/ramps/HalfPipeGrass") as Material;
				ramp_1.renderer.material = Resources.Load("Materials/ramps/HalfPipeGrass") as Material;
				
				Camera.main.clearFlags = CameraClearFlags.Skybox;
				break;
			case RampColors.GOLF: 
				ramp_0.renderer.material = Resources.Load("Materials/ramps/HalfPipeStone") as Material;
				ramp_1.renderer.material = Resources.Load("Materials/ramps/HalfPipeStone") as Material;
				
				Camera.main.clearFlags = CameraClearFlags.Skybox;
				break;
			case RampColors.BEACHBALL: 
				ramp_0.renderer.material = Resources.Load("Materials/ramps/HalfPipeSand") as Material;
				ramp_1.renderer.material = Resources.Load("Materials/ramps/HalfPipeSand") as Material;
				
				Camera.main.clearFlags = CameraClearFlags.Skybox;
				break;
			case RampColors.STERLING: 
				ramp_0.renderer.material = Resources.Load("Materials/ramps/HalfPipeSnow") as Material;
				ramp_1.renderer.material = Resources.Load("Materials/ramps/HalfPipeSnow") as Material;
				
				Camera.main.clearFlags = CameraClearFlags.Skybox;
				break;
			case RampColors.GOLD: 
				ramp_0.renderer.material = Resources.Load("Materials/ramps/GoldRamp") as Material;
				ramp_1.renderer.material = Resources.Load("Materials/ramps/GoldRamp") as Material;
				
				Camera.main.clearFlags = CameraClearFlags.Skybox;
				break;
				
		}
	}
}
