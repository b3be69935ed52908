using UnityEngine;

/**
 * Controls behavior execution for enemy objects
 */
public class EnemyBehavior : CharacterBehavior {	
	//-------------------------------------------------------------
	// CONST
	//-------------------------------------------------------------

	/** Entity that is performing the behavior */
	public BasicEnemy entity;
	
	/** Represents the name of the behavior, it should be the same as the state machine intention */
	public EnemyActions action;

	public override void Start ()
	{
		base.Start ();

		// A speed of zero or below, or no clip, leaves the clip speed as it is.
		if ( animationSpeed > 0 && animationClip != null ) {
			entity.animation[animationClip.name].speed = animationSpeed;
		}
	}

	public override void OnEnable()
	{
		base.OnEnable();

		// Without an entity set in the inspector, the enemy is taken from the root object.
		if ( entity == null ) {
			entity = transform.root.GetComponent<BasicEnemy>();
		}
	}
}
