/*
 * Attack that also launches projectiles at set animation frames. Each FireAttack fires once per
 * activation, when clip time passes its frame divided by 60, and spawns at its start point with
 * the hero's rotation. Spawned projectiles that have a FireBall component are linked back to this
 * attack and auto-aimed.
 */
using UnityEngine;
using com.aquiris.math;

[System.Serializable]
public class FireAttack
{
	public GameObject projectile;
	public int frame;
	public Transform startPoint;
	
	public bool launched;
}

public class HeroFireAttack : HeroAttack 
{
	public FireAttack[] fireAttacks;
	public float autoAimRange;
	
	public override void OnEnable ()
	{
		base.OnEnable ();
		
		for(int i = 0; i < fireAttacks.Length; i++)
		{
			fireAttacks[i].launched = false;
		}
		
		// Clears any movement carried over from the previous behavior.
		hero.movement = Vector3.zero;
	}
	
	public override void Update()
	{
		base.Update();
		
		for(int i = 0; i < fireAttacks.Length; i++)
		{
			if(hero.animation[animationClip.name].time > fireAttacks[i].frame / 60f && !fireAttacks[i].launched)
			{
				fireAttacks[i].launched = true;
				
				GameObject fire = Instantiate(fireAttacks[i].projectile, fireAttacks[i].startPoint.position,  hero.transform.rotation) as GameObject;
				FireBall fireBall = fire.GetComponent<FireBall>();
				
				if(fireBall != null)
				{
					fireBall.currentAttack = this;
					
					
					// Auto-aim picks the nearest enemy by ground-plane distance, within
					// autoAimRange and within 45 degrees of the hero's forward; if none qualifies,
					// the ball flies straight ahead. The aim direction ignores height. If the
					// sphere finds no colliders at all, direction is left as it was.
					Collider[] c = Physics.OverlapSphere(hero.transform.position, autoAimRange);
					
					if(c != null && c.Length > 0)
					{
						float shortest = float.PositiveInfinity;
						int targetIndex = -1;
						
						for(int j = 0; j < c.Length; j++)
						{
							if(c[j].tag == TagList.ENEMY)
							{
								if(Vector3.Angle(c[j].transform.position - hero.transform.position, hero.transform.forward) < 45)
								{
									float distance = XMath.XZDistance(c[j].transform.position, hero.transform.position);
									if(distance < shortest)
									{
										shortest = distance;
										targetIndex = j;
									}
								}
							}
						}
						
						if(targetIndex > -1)
						{
							fireBall.direction = XMath.XZPosition(c[targetIndex].transform.position - hero.transform.position).normalized;
						}
						else
						{
							fireBall.direction = hero.transform.forward;
						}
					}
				}
			}
		}
	}
}
