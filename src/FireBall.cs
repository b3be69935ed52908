using UnityEngine;

public class FireBall : HeroHitBox {
	//-------------------------------------------------------------
	// VARIABLES
	//-------------------------------------------------------------
	
	/** Indication of the direction the fire ball will move in along its live */
	public Vector3 direction;
	
	/** Life time of the fireball */
	public float deathTime;

	/** Movement speed */
	public float speed = 15f;
	
	//-------------------------------------------------------------
	// METHODS
	//-------------------------------------------------------------	

	public void FixedUpdate ()
	{
		// Velocity is set every physics step, so gravity and collisions do not bend the path.
		rigidbody.velocity = direction*speed;
	}

	/**
	 * Handles the fireball's behavior when alive and when death time runs out. 
	 */
	public void Update ()
	{	
		// The object is removed one frame after deathTime reaches zero; Destroy takes effect at
		// frame end.
		if ( deathTime <= 0 ) {
			Destroy(gameObject);
		}
		
		deathTime -= Time.deltaTime;
	}
}
