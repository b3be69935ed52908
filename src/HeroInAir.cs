/*
 * Airborne behavior: it steers the hero with camera-relative input scaled by speed, turns toward
 * the ground movement, and switches to LAND on touching the ground.
 */
using UnityEngine;
using com.aquiris.math;

public class HeroInAir : HeroBehavior 
{
	public float speed;
	
	public override void Start()
	{
		base.Start();
	}
	
	public override void OnEnable ()
	{
		base.OnEnable ();
		hero.animation.CrossFade(animationClip.name);
	}
	
	public override void Update()
	{
		base.Update();
		
		if(hero.isGrounded)
		{
			hero.ChangeAction(HeroAction.LAND);
		}
	}
	
	public override void FixedUpdate ()
	{
		base.FixedUpdate ();
		
		Transform camera = ActionEngine.instance.gamePlayCamera.transform;
		
		Vector3 movement;
		
		movement = camera.TransformDirection(new Vector3(Input.GetAxisRaw("Horizontal"), 0, Input.GetAxisRaw("Vertical")));
		
		hero.Move(movement.normalized * speed);
		
		// Facing turns toward the hero's actual ground movement rather than the raw input, at a
		// slerp rate of 10 per second.
		if(hero.isMoving)
			hero.transform.rotation = Quaternion.Slerp(hero.transform.rotation, Quaternion.LookRotation(hero.groundMovement), 10f * Time.deltaTime);
	}
}
