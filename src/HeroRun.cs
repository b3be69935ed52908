/*
 * Running behavior: while enabled it loops its audio, moves the hero along camera-relative input
 * flattened to the ground and scaled by speed, and turns toward the ground movement. With no
 * ground movement it returns to IDLE.
 */
using UnityEngine;
using com.aquiris;

[AddComponentMenu("Hero/Behaviors/Run")]

public class HeroRun : HeroBehavior
{
	public float speed;

	public override void Start()
	{
		base.Start();
		hero.animation[animationClip.name].speed = 2f;
		
		audio.loop = true;
	}
	
	public override void OnEnable()
	{
		base.OnEnable();		
		audio.Play();
	}
	
	/// <summary>
	/// Stops the looping sound when the behavior is switched off; the check skips this if there is
	/// no AudioSource.
	/// </summary>
	public void OnDisable()
	{
		if(audio)
		{
			audio.Stop();
		}
	}
	
	public override void Update()
	{
		if(hero.groundMovement == Vector3.zero)
		{
			hero.ChangeAction(HeroAction.IDLE);
			Deactivate();
			return;
		}
				
		Transform camera = ActionEngine.instance.gamePlayCamera.transform;
		
		Vector3 movement;
		
		movement = camera.TransformDirection(new Vector3(Input.GetAxisRaw("Horizontal"), 0, Input.GetAxisRaw("Vertical")));
		// Zeroing y before normalizing keeps full speed on the ground plane when the camera is
		// tilted.
		movement.y = 0;
		
		hero.Move(movement.normalized * speed);
		
		if(hero.isMoving)
			hero.transform.rotation = Quaternion.Slerp(hero.transform.rotation, Quaternion.LookRotation(hero.groundMovement), 10f * Time.deltaTime);
		
		hero.animation.CrossFade(animationClip.name);
	}
}
