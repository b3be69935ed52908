/*
 * Transition behavior checked every frame. It sends the entity to ATTACK, and once an attack has
 * been issued and the entity is outside its attack area, it sends it back to CHASE.
 */
using UnityEngine;

public class AgregorSurround : EnemyBehavior 
{
	#region private fields
	private bool alreadyAttacked = false;
	#endregion
	
	#region public fields
	#endregion
	
	#region monobehavior methods
	public override void OnEnable()
	{
		base.OnEnable();
	}
	
	public override void Update()
	{
		base.Update();
		
		if(!entity.insideAttackArea && alreadyAttacked)
		{
			entity.ChangeIntention(EnemyActions.CHASE);
			alreadyAttacked = false;
		}
		else
		{
			entity.ChangeIntention(EnemyActions.ATTACK);
			alreadyAttacked = true;
		}
	}
	#endregion
}
