/*
 * Boss enemy whose state changes pass through ChangeIntention. That method refreshes the life bar,
 * ignores some HIT requests, and then swaps the active EnemyBehavior to the one for the new
 * intention. Update handles defeat and plays random laugh clips during active states. The base
 * per-frame logic runs from FixedUpdate.
 */
using UnityEngine;

public class Agregor : BasicEnemy 
{
	#region private fields
	private EnemyBehavior currentBehavior;
	#endregion
	
	#region public fields
	public AgreggorLife lifeBar;
	public AudioClip[] risadas;
	private float hitTimer = 0f;
	private bool laugh = false;
	private float laughTimer = 0f;
	private float laughDelay = 0f;
	
	#endregion
	
	#region monobehavior methods
	public void Start()
	{
		base.Start();
		ChangeIntention(EnemyActions.WAIT);
		laughDelay = 6f;
	}
	
	void Update()
	{
		// Energy at or below 2 counts as defeat, which is where the life bar reads empty.
		if(energy <= 2f)
		{
			ChangeIntention(EnemyActions.GO_OUT);
			AchievementManager.SendStat(StatsData.ON_AGGREGOR_DEFEATED, 1);
		}
		hitTimer += Time.deltaTime;
		
		if(intention != EnemyActions.WAIT &&
		   intention != EnemyActions.GO_OUT &&
		   intention != EnemyActions.ARRIVE)
		{
			if(laughTimer >= laughDelay)
			{
				laughTimer = 0f;
				laughDelay = Random.Range(6f, 8f);
				audio.clip = risadas[Random.Range(0, risadas.Length)];
				audio.Play();
			}
			laughTimer += Time.deltaTime;
		}
	}
	
	public void FixedUpdate()
	{
		
		base.Update();
	}
	#endregion
	
	#region public methods
	public override void ChangeIntention(EnemyActions p_intention)
	{
		// Energy maps to the bar as (energy - 2) / 8, so 10 shows full, 2 or less shows empty, and
		// 6 shows 0.5.
		lifeBar.SetLife((energy - 2f) / 8f);
		
		if(p_intention == EnemyActions.HIT && intention == EnemyActions.ATTACK)
		{
			return;
		}
		else if(p_intention == EnemyActions.HIT && intention == EnemyActions.GO_OUT)
		{
			return;
		}
		else if(p_intention == EnemyActions.HIT && intention == EnemyActions.HIT)
		{
			return;
		}
		else if(p_intention == EnemyActions.HIT && hitTimer < 7f)
		{
			return;
		}
		
		base.ChangeIntention(p_intention);
		
		if(intention == EnemyActions.HIT)
		{
			hitTimer = 0f;
		}
		
		if(intention == EnemyActions.GO_OUT)
		{
			Instantiate(lifePowerUp, transform.position + Vector3.up, Quaternion.identity);
		}
		
		if(intention == EnemyActions.ARRIVE)
		{
			lifeBar.SetLife(1f);
		}
		
		switch(intention)
		{
			case EnemyActions.CHASE:
			case EnemyActions.WAIT:
			case EnemyActions.WANDER:
			case EnemyActions.HIT:
			case EnemyActions.DEAD:
			case EnemyActions.SURROUND:
			case EnemyActions.ARRIVE:
			case EnemyActions.GO_OUT:
		
				if(currentBehavior != null)
				{
					currentBehavior.Deactivate();
				}
			
				currentBehavior = _behaviors[intention];
				currentBehavior.enabled = true;
			break;
			
			case EnemyActions.ATTACK:
				if(currentBehavior != null)
				{
					currentBehavior.Deactivate();
				}
			
				// ATTACK picks a random element of attacks, so that array must not be empty.
				currentBehavior = attacks[Random.Range(0, attacks.Length)];
				currentBehavior.enabled = true;
			break;
		}
	}
	

	#endregion
}
