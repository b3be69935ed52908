/*
 * Plays the death clip from 0.05 s in and holds the hero in place by moving it with a zero vector
 * every frame.
 */
using UnityEngine;
using com.aquiris;

public class HeroDead : HeroBehavior
{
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
	}
	
	public override void Update ()
	{
		base.Update ();
		
		hero.animation.CrossFade(animationClip.name);
		
		hero.Move(Vector3.zero);
	}
}
