/*
 * Boss entrance behavior. On enable it places the entity 10 units above a random boss arrive point
 * with physics on, shows the get-ready banner, disables the level manager and fades the music
 * toward chefaoTrack. Update plays the fall clip until the entity is grounded. It then triggers
 * the camera shake, effect and landing sound once, and switches to CHASE when the landing clip
 * ends.
 */
using UnityEngine;
using com.aquiris.motion.tween;
using com.aquiris.motion.tween.transition;
using com.aquiris.audio.audiomanager;

public class AgregorArrive : EnemyBehavior 
{
	#region private fields

	private Vector3 arrivePosition;
	private bool arrived = false;
	private AudioSource[] sources;
	#endregion
	
	#region public fields
	public AnimationClip arrivingClip;
	public GameObject arriveEffect;
	#endregion
	
	#region monobehavior methods
	
	public override void OnEnable()
	{
		base.OnEnable();
		
		// Index 1 plays on entry and index 0 on landing, so the object needs at least two
		// AudioSource components.
		sources = GetComponents<AudioSource>();
		
		arrived = false;
		entity.transform.position = ActionEngine.instance.bossArrivePositions[Random.Range(0, ActionEngine.instance.bossArrivePositions.Length)].position + Vector3.up * 10f;
		entity.isKinematic = false;
		entity.velocity = -Vector3.up;
		entity.collider.isTrigger = false;
		entity.isGrounded = false;
		GUIManager.getReadyAgreggor.Show();
		LevelManager.instance.Disable();
		
		sources[1].Play();
		ActionEngine.instance.gamePlayTrack.Fade(0f, 1f);
		ActionEngine.instance.chefaoTrack.audio.volume = 0f;
		ActionEngine.instance.chefaoTrack.Fade(0.7f, 3f);
	}
	
	public override void Update()
	{
		base.Update();
		
		entity.animation.CrossFade(animationClip.name);

		if(entity.isGrounded)
		{
			entity.animation.CrossFade(arrivingClip.name);
			
			if(!arrived)
			{
				arrived = true;
				
				ActionEngine.instance.gamePlayCamera.Shake(2f, 20, 0.7f);
				
				Instantiate(arriveEffect, entity.transform.position, Quaternion.identity);
				sources[0].Play();
			}
			
			if(entity.animation[arrivingClip.name].normalizedTime >= 1f)
			{
				entity.ChangeIntention(EnemyActions.CHASE);
			}
		}
	}
	#endregion
}
