/*
 * Landing behavior: restarts the land clip with a one-shot sound, then returns to IDLE when the
 * clip ends, or switches to RUN as soon as stick input appears.
 */
using UnityEngine;
using xmas2011;

public class HeroLand : HeroBehavior 
{	
	public AudioClip landAudio;
	
	public override void Start()
	{
		base.Start();
		
		hero.animation[animationClip.name].speed = 1.5f;
	}
	
	public override void OnEnable ()
	{
		base.OnEnable ();
		
		hero.animation[animationClip.name].time = 0;
		hero.animation.CrossFade(animationClip.name);
		audio.PlayOneShot(landAudio, 1f);
	}
	
	public override void Update()
	{
		base.Update();
		
		if(hero.animation[animationClip.name].normalizedTime >= 1)
		{
			hero.ChangeAction(HeroAction.IDLE);
		}
		
		// Raw axes are used without the camera transform because only zero versus nonzero matters
		// here.
		Vector3 movement = new Vector3(Input.GetAxisRaw("Horizontal"), 0, Input.GetAxisRaw("Vertical"));		
		if(movement != Vector3.zero)
		{
			hero.ChangeAction(HeroAction.RUN);
		}
	}
}
