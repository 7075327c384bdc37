/*
 * Gives a trail the material matching GameEngine's ballToPlay and stretches it to HoleManager's
 * rate. While the game is PLAYING, it moves the trail backward each physics step. Once the trail
 * passes z -4, it destroys the trail's parent.
 */
using UnityEngine;


public class Trail : MonoBehaviour
{
	public void Init ()
	{
		switch( GameEngine.Instance.ballToPlay )
		{
			case BallColors.BLACKY: 	renderer.material = Resources.Load( "Materials/Trails/BlackyTrail" 	) as Material; break;
			case BallColors.BLUE: 		renderer.material = Resources.Load( "Materials/Trails/BlueTrail" 	) as Material; break;
			case BallColors.CHERRY: 	renderer.material = Resources.Load( "Materials/Trails/CherryTrail" 	) as Material; break;
			case BallColors.CRUSH: 		renderer.material = Resources.Load( "Materials/Trails/CrushTrail" 	) as Material; break;
			case BallColors.GREENY: 	renderer.material = Resources.Load( "Materials/Trails/GreenyTrail" 	) as Material; break;
			case BallColors.LIMEY: 		renderer.material = Resources.Load( "Materials/Trails/LimeyTrail" 	) as Material; break;
			case BallColors.PINK: 		renderer.material = Resources.Load( "Materials/Trails/PinkyTrail" 	) as Material; break;
		}

		Vector3 scale = transform.localScale;
		// Example: with a rate of 0.5, the z scale grows by 1.5 times.
		scale.z *= 1 + HoleManager.Instance.rate;
		transform.localScale = scale;
	}
	
	public void FixedUpdate () 
	{
		if( GameStateManager.Instance.GameState != GameStates.PLAYING ) return;

	 	// The movement per FixedUpdate equals rate, so the speed follows the physics step rather
	 	// than the frame rate.
	 	transform.Translate( Vector3.forward * -HoleManager.Instance.rate );

		//kill
		if( transform.position.z < -4 ) Destroy( gameObject.transform.parent.gameObject );
			
   	}

}
