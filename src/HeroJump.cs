/*
 * Jump behavior. Enabling it rewinds the clip and calls hero.Jump, and Update then waits until the
 * hero has left the ground before it accepts a landing. If the hero touches ground after takeoff,
 * it goes to LAND; if the clip ends first, it hands over to IN_AIR.
 */
using UnityEngine;

[AddComponentMenu("Hero/Behaviors/Jump")]

public class HeroJump : HeroBehavior
{
	public float speed;
	
	private bool jumped;
	
	private bool outOfTheGround;

	public override void Start()
	{
		base.Start();
		hero.animation[animationClip.name].speed = 1.5f;
	}
	
	public override void OnEnable ()
	{
		base.OnEnable ();
		hero.animation[animationClip.name].time = 0;
		outOfTheGround = false;
		hero.Jump();
	}
	
	public override void Update()
	{
		base.Update();
		
		// The first airborne frame only sets the flag and returns, so a hero still grounded on the
		// jump frame is not taken as having landed.
		if(!hero.isGrounded && !outOfTheGround)
		{
			outOfTheGround = true;
			return;
		}
		
		hero.animation.CrossFade(animationClip.name, 0.1f);
		
		if(hero.isGrounded && outOfTheGround)
		{			
			outOfTheGround = false;			
			Deactivate();			
			hero.ChangeAction(HeroAction.LAND);
			return;
		}		
		
		if(hero.animation[animationClip.name].normalizedTime >= 1)
		{
			outOfTheGround = false;
			hero.ChangeAction(HeroAction.IN_AIR);
		}
	}	
	
	/// <summary>
	/// Air control uses camera-relative input times speed, as HeroInAir does.
	/// </summary>
	public override void FixedUpdate ()
	{
		Transform camera = ActionEngine.instance.gamePlayCamera.transform;
		
		Vector3 movement;
		movement = camera.TransformDirection(new Vector3(Input.GetAxisRaw("Horizontal"), 0, Input.GetAxisRaw("Vertical")));
		
		hero.Move(movement.normalized * speed);
		if(hero.isMoving)
			hero.transform.rotation = Quaternion.Slerp(hero.transform.rotation, Quaternion.LookRotation(hero.groundMovement), 10f * Time.deltaTime);
	}
}
