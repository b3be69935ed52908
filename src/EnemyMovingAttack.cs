/*
 * Attack that moves while striking. After the base frame logic, it moves forward at fwdSpeed
 * strictly between frameStart and frameChange, and at rwdSpeed strictly between restartFrame and
 * stopFrame. At all other frames it stands still.
 */
using UnityEngine;

public class EnemyMovingAttack : EnemyAttack 
{
	#region public fields
	public float fwdSpeed;
	public float rwdSpeed;
	public int frameStart;
	public int frameChange;
	public int restartFrame;
	public int stopFrame;
	#endregion
	
	#region monobehavior methods
	public override void Update()
	{
		base.Update();
		
		if(currentFrame > frameStart && currentFrame < frameChange)
		{
			entity.Move(entity.transform.forward * fwdSpeed);
		}
		else if(currentFrame > restartFrame && currentFrame < stopFrame)
		{
			entity.Move(entity.transform.forward * rwdSpeed);
		}
		else
		{
			entity.Move(Vector3.zero);
		}
		
	}
	#endregion
}
