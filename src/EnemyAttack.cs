/*
 * Base attack behavior. On enable it stops movement, rewinds the clip, registers itself with each
 * hit box and turns to face the hero on the flat plane. Each frame it turns clip time into a frame
 * count at 60 per second. It enables the hit boxes only strictly between startHitFrame and
 * endHitFrame and plays the hit sound once after startHitFrame. When the clip nearly ends, it
 * hands over to SURROUND with its attack cooldown. HitBoxCollision damages the hero by power.
 */
using UnityEngine;

public class EnemyAttack : EnemyBehavior 
{
	#region public fields
	public int startHitFrame;
	public int endHitFrame;
	protected int currentFrame;
	public float power;
	public EnemyHitBox[] hitBoxes;
	public GameObject hitEffect;
	public float attackDelay;
	public bool comboStopper;
	public AudioClip hitTimeAudio;
	#endregion
	
	#region private fields
	private bool audioPlayed = false;
	#endregion
	
	#region monobehavior methods

	public override void OnEnable()
	{
		base.OnEnable();
		entity.movement = Vector3.zero;
		entity.animation[animationClip.name].time = 0;
		audioPlayed = false;

		for(int i=0; i<hitBoxes.Length; i++)
		{
			hitBoxes[i].currentAttack = this;
		}
		
		Vector3 _dir = ActionEngine.instance.environment.heroPosition - entity.transform.position;
		_dir.y = 0;
		entity.transform.rotation = Quaternion.LookRotation(_dir);
		currentFrame = 0;
	}
	
	public void OnDisable()
	{
		for(int i=0; i<hitBoxes.Length; i++)
		{
			if(hitBoxes[i] != null && hitBoxes[i].gameObject != null)
			{
				hitBoxes[i].gameObject.SetActiveRecursively(false);
			}
		}
	}
	
	public override void Update()
	{
		// For example, 0.25 seconds into the clip gives frame 15.
		currentFrame = (int)(entity.animation[animationClip.name].time * 60);
	
		for(int i=0; i<hitBoxes.Length; i++)
		{
			hitBoxes[i].gameObject.SetActiveRecursively(currentFrame > startHitFrame && currentFrame < endHitFrame);
		}
		
		entity.animation.CrossFade(animationClip.name);
		if(entity.animation[animationClip.name].normalizedTime > 0.99f)
		{
			entity.ChangeIntention(EnemyActions.SURROUND);
			entity.attackDelay = attackDelay;
		}
		
		if(hitTimeAudio != null && currentFrame > startHitFrame && !audioPlayed)
		{
			audio.clip = hitTimeAudio;
			audio.Play();
			audioPlayed = true;
		}
	}

	public void HitBoxCollision(Hero p_hero, EnemyHitBox p_box)
	{
		p_hero.Damage(power);
		
		if(hitEffect != null)
		{
			Instantiate(hitEffect, p_hero.transform.position + Vector3.up, Quaternion.identity);
		}
	}
	#endregion
}
