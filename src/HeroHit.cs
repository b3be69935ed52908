/*
 * Hit-stun behavior: stops the hero's movement on enable, crossfades the hurt clip over 0.1 s, and
 * returns to IDLE once the clip is 99% done.
 */
using UnityEngine;

public class HeroHit : HeroBehavior
{
	public override void Start()
	{
		hero.animation[animationClip.name].speed = animationSpeed;
	}
	
	public override void OnEnable ()
	{
		base.OnEnable ();
		
		hero.movement = Vector3.zero;
	}
	
	public override void Update()
	{
		
		hero.animation.CrossFade(animationClip.name, 0.1f);
		
		if(hero.animation[animationClip.name].normalizedTime >= 0.99f)
		{
			hero.ChangeAction(HeroAction.IDLE);
		}
	}
}
