/*
 * Throwing attack. Once the frame count reaches grenade.frame, it spawns grenade.projectile at the
 * start point, sets that projectile's hit box currentAttack to this attack, and shoots it at the
 * hero over its travelTime. The launched flag, reset on enable, allows one throw per activation.
 */
using UnityEngine;

public class ProjectileAttack : EnemyAttack 
{
	#region public fields
	public FireAttack grenade;
	#endregion
	
	#region monobehavior methods
	public override void OnEnable()
	{
		base.OnEnable();
		grenade.launched = false;
	}
	
	public override void Start()
	{
		base.Start();
		grenade.launched = false;
	}
	
	public override void Update()
	{
		base.Update();
		if(currentFrame >= grenade.frame && !grenade.launched)
		{
			grenade.launched = true;
			GameObject grenadeObject = Instantiate(grenade.projectile, grenade.startPoint.position, Quaternion.identity) as GameObject;
			Grenade grenadeProjectile = grenadeObject.GetComponent<Grenade>();
			grenadeProjectile.hitBox.currentAttack = this;
			grenadeProjectile.Shoot(ActionEngine.instance.environment.heroPosition, grenadeProjectile.travelTime, 0, 0);
		}
	}
	#endregion	
}
