/*
 * Hit reaction. On enable it rewinds its clip and plays one random hit sound. Each frame it then
 * pushes the entity backward at speed, which becomes 1 if left at 0, until the clip finishes and
 * the entity returns to CHASE.
 */
using UnityEngine;

public class EnemyHitted : EnemyBehavior 
{
	#region private fields
	
	#endregion
	
	#region public fields
	public AudioClip[] hitSounds;
	public float speed;
	#endregion
	
	#region monobehavior methods
	public override void Start()
	{
		base.Start();
		audio.volume = 0.8f;
		if(speed == 0) speed = 1f;
	}
	public override void OnEnable()
	{
		base.OnEnable();
		entity.animation[animationClip.name].time = 0f;
		audio.clip = hitSounds[Random.Range(0, hitSounds.Length)];
		audio.Play();
	}
	
	public override void Update()
	{
		base.Update();
		entity.animation.CrossFade(animationClip.name);
		entity.Move(-entity.transform.forward * speed);
		
		if(entity.animation[animationClip.name].normalizedTime >= 1)
		{
			entity.ChangeIntention(EnemyActions.CHASE);
		}
	}
	#endregion
}
