/*
 * Melee attack that first moves the entity into a band around attackDistance, from 90% to 110% of
 * it, by walking toward the hero or backing away. Only then does it run the shared EnemyAttack
 * frame logic. Once the attack starts, it continues even if the entity leaves the band.
 */
using UnityEngine;

public class AgregorMeleeAttack : EnemyAttack 
{
	#region private fields
	private bool attacking = false;
	#endregion
	
	#region public fields
	public float attackDistance;
	public AnimationClip approachAnimation;
	#endregion
	
	#region monobehavior methods
	
	public override void OnEnable()
	{
		base.OnEnable();
		attacking = false;
	}
	
	public override void Update()
	{
		if(((entity.distanceToTarget < attackDistance * 1.1f) && (entity.distanceToTarget > attackDistance * 0.9f)) || attacking)
		{
			// Near the end of the clip it returns to CHASE and sets the attack cooldown, skipping
			// the base Update, which would switch to SURROUND at this point.
			if(entity.animation[animationClip.name].normalizedTime > 0.99f)
			{
				entity.ChangeIntention(EnemyActions.CHASE);
				entity.attackDelay = attackDelay;
			}
			else
			{ 
				base.Update();
				attacking = true;
			}
		}
		else
		{
			// Outside the band it faces the hero on the flat plane and walks at him, or backs away when
			// nearer than the band.
			entity.animation.CrossFade(approachAnimation.name);
			
			Vector3 _dir = ActionEngine.instance.environment.heroPosition - entity.transform.position;
			_dir.y = 0;
			entity.transform.rotation = Quaternion.Lerp(entity.transform.rotation, 
														Quaternion.LookRotation(_dir),
														8f * Time.deltaTime);
			entity.Move(entity.distanceToTarget < attackDistance * 0.9f ? -entity.transform.forward : entity.transform.forward);
		}
	}
	#endregion
}
