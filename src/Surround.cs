using UnityEngine;
using com.aquiris.math;

/**
 * Defines behavior for rotating and walking around the opponent
 */
[System.Serializable]
public class Surround : EnemyBehavior 
{

	//-------------------------------------------------------------
	// CONST
	//-------------------------------------------------------------

	/** Animation cycle to use when walking forward */
	public AnimationClip walkForward;
	
	/** Animation cycle to use when walking backwards */
	public AnimationClip walkBackwards;

	/** Animation cycle to use when walking to the side */
	public AnimationClip walkRight;
	
	/** Movement speed */
	public float speed;

	/** Limits the time alowed to study the opponent */
	public bool surroundLimit;

	/** amount of time  limit (in seconds) */
	public float limitTime;

	//-------------------------------------------------------------
	// VAR
	//-------------------------------------------------------------

	/** Timer used to implement the time limit */
	private float timer;

	/** Used to control walk behavior */
	private bool walkingLeft;

	private RaycastHit hit;

	public LayerMask obstacleLayer;


	//-------------------------------------------------------------
	// METHODS
	//-------------------------------------------------------------

	public override void Start()
	{
		// The base call runs first so that its own speed setup for animationClip is in place
		// before the three walk clips are set to the same animationSpeed.
		base.Start();
		float newSpeed = animationSpeed;
		entity.animation[walkRight.name].speed = newSpeed;
		entity.animation[walkBackwards.name].speed = newSpeed;
		entity.animation[walkForward.name].speed = newSpeed;
	}

	public override void OnEnable ()
	{
		base.OnEnable();
		timer = 0f;
	}

	public override void Update()
	{
		base.Update();

		// Leaving the band of 0.7 to 1.3 times distanceToKeep hands control back to chasing.
		if ( !entity.insideAttackArea ) {
			entity.ChangeIntention(EnemyActions.CHASE);
			return;
		}

		// Anything on obstacleLayer within 5 units ahead, cast from 0.3 above the feet, also sends
		// the enemy back to chasing.
		if ( Physics.Raycast(entity.transform.position + Vector3.up * 0.3f, entity.transform.forward, out hit, 5f, obstacleLayer ) ) {
			entity.ChangeIntention(EnemyActions.CHASE);
			return;
		}
		AdjustDistance();
	}
	
	/**
	 * Calculates if the object should go forward, backwards or to the side depending on the distance to the opponent. It switches the intention to attack once the attack delay or the time limit has passed.
	 */
	private void AdjustDistance()
	{	
		// The 1.2 factor leaves a dead band: with distanceToKeep 4, the enemy closes in above 4.8,
		// backs off below 4 and holds between.
		if ( entity.distanceToTarget > entity.distanceToKeep*1.2f ) {		
			Ray ray = new Ray (entity.transform.position + Vector3.up, entity.transform.forward);

			// The ray is cast forward for the full distance to the hero, so only blockers standing
			// between them are seen.
			if ( Physics.Raycast(ray, out hit, (ActionEngine.instance.environment.heroPosition - entity.transform.position).magnitude) ) {
				// Another enemy in the way makes this one sidestep instead of pushing through.
				if (hit.collider.tag == TagList.ENEMY) {
					ray = new Ray (entity.transform.position + Vector3.up, entity.transform.right);
					// An enemy within 2 units on the right forces a step left, which is remembered
					// so the next frames keep going left.
					if ( Physics.Raycast(ray, out hit, 2f) ) {
						if (hit.collider.tag == TagList.ENEMY) {
							WalkLeft();
							walkingLeft = true;
							return;
						}
					}
					else {
						// Once walking left the enemy keeps going left, so it does not flip sides
						// every frame.
						if ( walkingLeft ) {
							WalkLeft();
							walkingLeft = true;
						} else WalkRight();
					}


				} else {
					// With a clear line to the hero the side preference is dropped.
					walkingLeft = false;
					WalkForward();
				}	
			}
			else
			{
				walkingLeft = false;
				WalkForward();
			}
		}
		else if ( entity.distanceToTarget < entity.distanceToKeep) {
			WalkBackwards();
		}
		else if (timer >= entity.attackDelay) {
			entity.ChangeIntention(EnemyActions.ATTACK);
		}		
		
		// With the limit on, the enemy attacks once limitTime is reached even while still moving.
		if ( surroundLimit && timer >= limitTime ) {
			entity.ChangeIntention(EnemyActions.ATTACK);
		}		
		
		// The timer advances after the checks, so the first frame always sees zero.
		timer += Time.deltaTime;
	}
	
	/**
	 * Moves the object to the right side of the oponent
	 */
	private void WalkRight()
	{
		Vector3 heroDir = (ActionEngine.instance.environment.heroPosition - entity.transform.position).normalized;
		// Y is dropped after normalizing, so the look direction is horizontal but can be shorter
		// than one unit.
		heroDir.y = 0;

		entity.Move(entity.transform.right*speed);
		// Turning at 10 times deltaTime keeps the enemy facing the hero while it moves sideways.
		entity.transform.rotation = Quaternion.Slerp(entity.transform.rotation, Quaternion.LookRotation(heroDir), 10f * Time.deltaTime);
		entity.animation.CrossFade(walkRight.name);
	}

	/**
	 * Moves the object to the left side of the oponent
	 */
	private void WalkLeft()
	{
		Vector3 heroDir = (ActionEngine.instance.environment.heroPosition - entity.transform.position).normalized;
		heroDir.y = 0;

		entity.Move(-entity.transform.right*speed);

		entity.transform.rotation = Quaternion.Slerp(entity.transform.rotation, Quaternion.LookRotation(heroDir), 10f * Time.deltaTime);
		// Left movement reuses the right walk clip.
		entity.animation.CrossFade(walkRight.name);
	}

	/**
	 * Moves the object away frm the oponent
	 */
	private void WalkBackwards()
	{
		Vector3 heroDir = (ActionEngine.instance.environment.heroPosition - entity.transform.position).normalized;
		heroDir.y = 0;
		// Moving against the hero direction backs away while still facing the hero.
		entity.Move(-heroDir*speed);
		entity.transform.rotation = Quaternion.Slerp(entity.transform.rotation, Quaternion.LookRotation(heroDir), 10f * Time.deltaTime);

		entity.animation.CrossFade(walkBackwards.name);
	}
	
	/**
	 * Moves the object towards the oponent
	 */
	private void WalkForward()
	{
		Vector3 heroDir = (ActionEngine.instance.environment.heroPosition - entity.transform.position).normalized;
		heroDir.y = 0;
		entity.Move(heroDir*speed);
		entity.transform.rotation = Quaternion.Slerp(entity.transform.rotation, Quaternion.LookRotation(heroDir), 10f * Time.deltaTime);

		entity.animation.CrossFade(walkForward.name);
	}
}
