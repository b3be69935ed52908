/*
 * Idle boss state that keeps the entity kinematic at energy 10. It switches to ARRIVE whenever
 * total kills are a positive multiple of 35, such as 35 or 70.
 */
using UnityEngine;

public class AgregorWait : EnemyBehavior 
{
	#region private fields
	#endregion
	
	#region public fields
	#endregion
	
	#region monobehavior methods
	public override void OnEnable()
	{
		base.OnEnable();
		entity.isKinematic = true;
		entity.energy = 10f;
	}
	
	public override void Update()
	{
		base.Update();
		
		if(LevelManager.instance.totalKilledEnemies % 35 == 0 && LevelManager.instance.totalKilledEnemies > 0)
		{
			entity.ChangeIntention(EnemyActions.ARRIVE);
		}
	}
	#endregion
}
