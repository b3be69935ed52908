/*
 * Boss exit behavior. On enable it resets energy to 10, makes the body a kinematic trigger,
 * restores the gameplay music and level manager, and shows the defeat banner. Each LateUpdate
 * raises the entity 10 units per second until it is above y 20, then switches to WAIT.
 */
using UnityEngine;
using com.aquiris.audio.audiomanager;

public class AgregorGoOut : EnemyBehavior 
{
	#region private fields
	#endregion
	
	#region public fields
	#endregion
	
	#region monobehavior methods
	public override void OnEnable()
	{
		base.OnEnable();
		entity.energy = 10f;
		entity.collider.isTrigger = true;
		entity.isKinematic = true;
		
		ActionEngine.instance.gamePlayTrack.Fade(0.5f, 1f);
		ActionEngine.instance.chefaoTrack.Fade(0f, 1f);
		LevelManager.instance.Enable();
		GUIManager.agreggorDefeated.Show();
	}
	
	public override void LateUpdate()
	{
		base.Update();
		
		if(entity.transform.position.y > 20f)
		{
			entity.ChangeIntention(EnemyActions.WAIT);
		}
		
		else entity.transform.position += Vector3.up * 10 * Time.deltaTime;
		
		entity.animation.CrossFade(animationClip.name);
	}

	public void OnDisable()
	{
		entity.transform.position = new Vector3(100, 100, 100);
	}

	#endregion
}
