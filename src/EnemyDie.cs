/*
 * Death behavior. On enable it rewinds its clip, stops movement, destroys the entity's game object
 * and spawns the ragdoll at the main bone's position and rotation. Update destroys the entity once
 * the clip completes.
 */
using UnityEngine;

public class EnemyDie : EnemyBehavior 
{
	#region public fields
	public GameObject ragdoll;
	public Transform mainBone;
	#endregion
	
	#region monobehavior methods
	public override void Start()
	{
		base.Start();
	}
	
	public override void OnEnable()
	{
		base.OnEnable();
		entity.animation[animationClip.name].time = 0f;
		entity.movement = Vector3.zero;
		Destroy(entity.gameObject);
		Instantiate(ragdoll, mainBone.position, mainBone.rotation);
	}
	
	public override void Update()
	{
		base.Update();
		entity.animation.CrossFade(animationClip.name);

		if(entity.animation[animationClip.name].normalizedTime >= 1f)
		{
			Destroy(entity.gameObject);
		}
	}
	#endregion
}
