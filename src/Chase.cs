/*
 * Chase behavior built on GoTo. When the hero changes area it finds a path of nav areas and steps
 * through their centers; once the entity shares the hero's area, it aims at a point near the hero
 * instead. The goal receives occasional sideways jitter before GoTo steering moves the entity.
 * Outside the attack area the chase gives way to WANDER after chaseRate seconds. Inside it, the
 * behavior switches to SURROUND when nothing blocks the next 5 units ahead.
 */
using UnityEngine;
using System.Collections.Generic;
using com.aquiris.math;

[System.Serializable]
public class Chase : GoTo 
{
	#region public fields
	public float chaseRate;
	#endregion
	
	#region private fields
	private float elapsedTime = 0f;
	private float targetNoiseTimer = 0f;
	List<NavArea> path;
	int currentPathGoal = 0;
	NavArea lastKnownPlayerArea = null;
	NavArea nextArea = null;
	#endregion
	
	public override void OnEnable()
	{
		base.OnEnable();
		elapsedTime = 0f;
		goal = ActionEngine.instance.environment.heroPosition + (ActionEngine.instance.environment.heroPosition - entity.transform.position).normalized * entity.distanceToKeep;
		goal = TargetPrediction();
		lastKnownPlayerArea = null;
	}
	
	public override void Update()
	{
		entity.animation.CrossFade(animationClip.name);
		
		if(ActionEngine.instance.environment.currentHeroArea != lastKnownPlayerArea)
		{
			path = entity.pathFinder.Find(entity.currentArea, ActionEngine.instance.environment.currentHeroArea);
			
			//path not found: searched once for this area, so the chase can still run out
			if(path == null)
			{
				lastKnownPlayerArea = ActionEngine.instance.environment.currentHeroArea;
				return;
			}
			
			// The walk starts at the second-to-last entry and counts down toward index 0, never
			// using the last one. A 4-area path targets index 2, then 1, then 0, while a
			// single-area path targets index 0.
			currentPathGoal = path.Count;
			
			if(currentPathGoal > 1)
			{
				currentPathGoal -= 2;
			}
			else
			{
				currentPathGoal--;
			}
			goal = path[currentPathGoal].center.position;
			nextArea = path[currentPathGoal];
			
			lastKnownPlayerArea = ActionEngine.instance.environment.currentHeroArea;
			
			if(entity.currentArea == lastKnownPlayerArea)
			{
				goal = ActionEngine.instance.environment.heroPosition + (entity.transform.position - ActionEngine.instance.environment.heroPosition).normalized * entity.distanceToKeep;
			}
		}
		else if(entity.currentArea != lastKnownPlayerArea)
		{
			// It advances to the next lower index when the entity enters the targeted area or
			// comes within 0.5 units of the goal on the XZ plane.
			if(entity.currentArea == nextArea || XMath.XZDistance(entity.transform.position, goal) < 0.5f)
			{
				if(currentPathGoal > 0)
				{
					currentPathGoal--;
				}
				
				if(currentPathGoal >=0 && path != null && currentPathGoal < path.Count && path[currentPathGoal] != null)
				{
					goal = path[currentPathGoal].center.position;
					nextArea = path[currentPathGoal];
				}
			}
		}
		else
		{
			goal = ActionEngine.instance.environment.heroPosition + (entity.transform.position - ActionEngine.instance.environment.heroPosition2d).normalized * entity.distanceToKeep;
		}

		goal = ApplyNoise(goal);
		
		elapsedTime += Time.deltaTime;
		
		if(!entity.insideAttackArea)
		{
			if(elapsedTime >= chaseRate)
			{
				entity.ChangeIntention(EnemyActions.WANDER);
				return;
			}
			else
			{
				base.Update();
			}
		}
		else
		{
			// The ray starts 0.3 units above the entity's position and runs forward up to 5 units
			// against the path solver's obstacle layer.
			if(!Physics.Raycast(entity.transform.position + Vector3.up * 0.3f, entity.transform.forward, 5f, pathSolver.obstacleLayer))
			{
				entity.ChangeIntention(EnemyActions.SURROUND);
			}
			else
			{
				base.Update();
			}
			return;	
		}
	}
	
	#region private methods
	private Vector3 ApplyNoise(Vector3 p_point)
	{
		// New noise is drawn at most once per second and only along world X, because the vector's
		// second component is 0. It is scaled by 3 and applied only when the point is more than
		// 1.5 times distanceToKeep away.
		if(targetNoiseTimer <= 0)
		{
			Random.seed = Random.Range(0, 9999);
			Vector2 _rd = new Vector2(Random.Range(-1f, 1f), 0f);
			Vector3 _noise = new Vector3(_rd.x, 0f, _rd.y);
			targetNoiseTimer = 1.0f;
			if(XMath.XZDistance(entity.transform.position, p_point) > entity.distanceToKeep * 1.5f)
			{
				return p_point + _noise * 3f;
			}
			else
			{
				return p_point;
			}
		}
		
		targetNoiseTimer -= Time.deltaTime;
		return goal;
	}
	
	private Vector3 TargetPrediction()
	{
		return ActionEngine.instance.environment.heroPosition + ActionEngine.instance.environment.hero.groundMovement * 1f;
	}
	#endregion
}
