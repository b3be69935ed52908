/*
 * Idle behavior: FixedUpdate feeds normalized, camera-relative stick input into hero.Move, and
 * Update switches to RUN as soon as the hero reports ground movement.
 */
using UnityEngine;
using com.aquiris.math;

[AddComponentMenu("Hero/Behaviors/Idle")]

public class HeroIdle : HeroBehavior 
{
	public override void Start()
	{
		base.Start();
		
		hero.animation[animationClip.name].speed = 1.5f;
	}
	
	public override void Update()
	{
		// Once the hero moves, control passes to RUN and this behavior disables itself before
		// playing the idle clip.
		if(hero.groundMovement != Vector3.zero)
		{
			hero.ChangeAction(HeroAction.RUN);
			Deactivate();
			return;
		}
			
		hero.animation.CrossFade(animationClip.name);
	}
	
	public override void FixedUpdate()
	{
		Transform camera = ActionEngine.instance.gamePlayCamera.transform;
		
		Vector3 movement;
		
		movement = camera.TransformDirection(new Vector3(Input.GetAxisRaw("Horizontal"), 0, Input.GetAxisRaw("Vertical")));
		hero.Move(movement.normalized);
	}
}
