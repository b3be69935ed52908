using UnityEngine;

/**
 * Basic, general purpose controller for attacks enemies can perform.
 */
public class EnemyHitBox : MonoBehaviour
{
	/** Currently being performed element in the heros tate */
	public EnemyAttack currentAttack;

	/** Indicates if the functionality should be activated at the beginning of the game */
	public bool initializeActive = false;

	/** Last collider that was hit, so the same target is not hit twice */
	private Collider currentCollider;

	/// <summary>
	/// Clearing the last collider on each enable lets a new swing hit the same hero again.
	/// </summary>
	private void OnEnable()
	{
		currentCollider = null;
	}

	/**
	 * Set the GameObject's active state to the value of initializeActive, basically turning away functionality at game start.
	 */
	private void Start()
	{	
		// Objects start inactive unless initializeActive is set, so the box only hits while an
		// attack turns it on.
		gameObject.active = initializeActive;
	}
	
	/**
	 * Use it to perform actions when it is being colided.
	 * 
	 * @param other
	 * Colider that is colliding with this object.
	 */
	private void OnTriggerEnter(Collider other)
	{
		if(other.tag == TagList.PLAYER) {
			// The same collider is hit at most once per activation.
			if ( currentCollider == other ) {
				return;
			}

			currentCollider = other;
			
			if(currentAttack != null) {
				// A combo stopper always lands; other attacks land only while the hero is not
				// attacking.
				if ( currentAttack.comboStopper ) {
					currentAttack.HitBoxCollision(other.GetComponent<Hero>(), this);
				}
				else if( ActionEngine.instance.environment.hero.currentAction != HeroAction.ATTACK) {
					currentAttack.HitBoxCollision(other.GetComponent<Hero>(), this);
				}
			}
		}
	}
}
