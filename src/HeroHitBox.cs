/*
 * Trigger volume that reports enemy contacts to its current attack, counting consecutive contacts
 * with the same collider only once. A destructable box destroys itself on its first enemy hit, or
 * on touching anything not tagged as the player.
 */
using UnityEngine;

public class HeroHitBox : MonoBehaviour 
{
	public HeroAttack currentAttack;
	public bool initializeActive;
	public bool destructable;
	
	public GameObject destructionEffect;
	
	private Collider currentCollider;
	
	void Start()
	{
		gameObject.active = initializeActive;
	}
	
	/// <summary>
	/// Re-enabling the box, as HeroAttack does when HIT begins, forgets the last collider so the
	/// same enemy can be hit again.
	/// </summary>
	void OnEnable()
	{
		currentCollider = null;
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == TagList.ENEMY)
		{
			if(currentAttack != null)
			{
				// Only consecutive repeats are filtered: hitting A, then B, then A again counts
				// three hits.
				if(currentCollider == other)
				{
					return;
				}
				
				currentCollider = other;
				
				currentAttack.HitBoxCollision(other.GetComponent<BasicEnemy>(), this);
				
				if(destructable)
				{
					if(destructionEffect != null) 
						Instantiate(destructionEffect, transform.position, Quaternion.identity);
					
					// The fireball counter rises whenever a box carrying a FireBall hits an enemy.
					if(GetComponent<FireBall>() != null)
					{
						LevelManager.instance.fireBallTotalKilledEnemies++;
						AchievementManager.SendStat(StatsData.ON_ENENY_DEFEATED_FIREBALL, LevelManager.instance.fireBallTotalKilledEnemies);
					}
					
					Destroy(gameObject);
				}
			}
		}
		else if(other.tag != TagList.PLAYER && destructable)
		{
			if(destructionEffect != null) 
					Instantiate(destructionEffect, transform.position, Quaternion.identity);
			Destroy(gameObject);
		}
	}
}
