/*
 * Basic enemy that starts in CHASE and maps each intention to one behavior component, deactivating
 * the previous one first. ATTACK picks a random element of attacks, and the per-frame logic comes
 * from the base class.
 */
using UnityEngine;

public class Robot1 : BasicEnemy 
{
	#region private fields
	private EnemyBehavior currentBehavior;

	#endregion
	
	#region monobehavior methods
	public void Start()
	{
		base.Start();
		ChangeIntention(EnemyActions.CHASE);
	}
	
	public override void Update()
	{
		
		base.Update();
	}
	#endregion
	
	#region public methods
	public override void ChangeIntention(EnemyActions p_intention)
	{
		base.ChangeIntention(p_intention);
		
		switch(intention)
		{
			case EnemyActions.CHASE:
			case EnemyActions.WAIT:
			case EnemyActions.WANDER:
			case EnemyActions.HIT:
			case EnemyActions.DEAD:
			case EnemyActions.SURROUND:
		
				if(currentBehavior != null)
				{
					currentBehavior.Deactivate();
				}
			
				// Each of these six intentions needs a matching entry in _behaviors.
				currentBehavior = _behaviors[intention];
				currentBehavior.enabled = true;
			break;
			
			case EnemyActions.ATTACK:
				if(currentBehavior != null)
				{
					currentBehavior.Deactivate();
				}
			
				currentBehavior = attacks[Random.Range(0, attacks.Length)];
				currentBehavior.enabled = true;
			break;
		}
	}
	#endregion
}
