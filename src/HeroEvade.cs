/*
 * Dodge behavior. On enable it starts the clip 0.05 s in, plays its sound and turns on the
 * emitters. Each frame it then moves the hero along evadeDirection at speed, facing opposite that
 * direction.
 */
using UnityEngine;

public class HeroEvade : HeroBehavior
{
	public float speed;
	
	public ParticleEmitter[] emiters;
	
	public override void Start()
	{
		base.Start();	
		
		hero.animation[animationClip.name].speed = animationSpeed;
		referenceAnimation[animationClip.name].speed = animationSpeed;
	}
	
	public override void OnEnable ()
	{
		base.OnEnable ();
		hero.animation[animationClip.name].time = 0.05f;
		audio.Play();
		
		for(int i = 0; i < emiters.Length; i++)
		{
			emiters[i].emit = true;
		}
	}
	
	public override void Update ()
	{
		base.Update ();
		
		hero.animation.CrossFade(animationClip.name);
		
		hero.Move(hero.evadeDirection * speed);
		hero.transform.rotation = Quaternion.LookRotation(-hero.evadeDirection);
		
		// The dodge hands back to IDLE at 80% of the clip and stops the emitters; ChangeAction
		// disables this behavior.
		if(hero.animation[animationClip.name].normalizedTime >= 0.8f)
		{
			hero.ChangeAction(HeroAction.IDLE);
			
			for(int i = 0; i < emiters.Length; i++)
			{
				emiters[i].emit = false;
			}			
		}
	}
}
