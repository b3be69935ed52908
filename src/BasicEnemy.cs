using UnityEngine;
using System;
using System.Collections.Generic;
using com.aquiris.utils;
using com.aquiris.math;

public class BasicEnemy : BasePlayer {
	//-------------------------------------------------------------
	// CONST
	//-------------------------------------------------------------

	/** Prefab for the enemie's model */
	public GameObject model;
	
	/** Next action to be taken */
	public EnemyActions intention;

	public EnemyType type;

	/** Radius for see the opponent */
	public float actionRadius;
		
	/** Amount of damage the attack do */
	public float power;
		
	/** Distance to keep constant to the opponent */
	public float distanceToKeep;
	
	/** Time (in seconds) to stay being hit by opponent attacks */
	public float damageRate;

	//-------------------------------------------------------------
	// VAR
	//-------------------------------------------------------------
	
	/** Current distance of the opponent to this enemy */
	[HideInInspector]
	public float distanceToTarget;
		
	/** Area of the nav map in wiches the object currently is in */
	[HideInInspector]
	public NavArea currentArea;
	
	public PathFinding pathFinder;

	public GameObject lifePowerUp;

	/** Behaviors and attacks of this enemy prefab */
	public EnemyBehavior[] behaviors, attacks;
	
	[HideInInspector]
	public Dictionary<EnemyActions, EnemyBehavior> _behaviors;

	[HideInInspector]
	new public Animation animation;
	
	public float energy = 1;
	
	[HideInInspector]
	public float attackDelay;

	public float powerUpChance = 0.1f;

	/// <summary>
	/// True only strictly between 0.7 and 1.3 times distanceToKeep; with 5 this is 3.5 to 6.5.
	/// Assigning a value has no effect.
	/// </summary>
	public bool insideAttackArea
	{
		get
		{
			return ( distanceToTarget < distanceToKeep * 1.3f && distanceToTarget > distanceToKeep * 0.7f);
		}
		set
		{
			
		}
	}

	//-------------------------------------------------------------
	// METHODS
	//-------------------------------------------------------------

	/**
	 * Gets references to components and initialize starting behavior along with setup of values
	 */
	public void Start(){

		base.Start();
		
		//Initialize intention
		intention = EnemyActions.CHASE;

		animation = model.animation;

		// Each action may appear only once in behaviors, since Dictionary.Add throws on a
		// duplicate key.
		_behaviors = new Dictionary<EnemyActions, EnemyBehavior>(behaviors.Length);
		
		for(int i=0; i<behaviors.Length; i++) {
			_behaviors.Add(behaviors[i].action, behaviors[i]);
		}
		
		pathFinder = new PathFinding();			
	}

	/**
	 * Update things outside the posibles behaviors allowed to be performed.
	 */
	virtual public void Update(){

		// Once the game has ended every enemy is switched to wandering on every frame, overriding
		// other intentions.
		if ( ActionEngine.instance.gameState == GameStates.END )
		{
			ChangeIntention(EnemyActions.WANDER);
		}

		base.Update();
		// Runs after the base update so distance and area reflect the position after this frame's
		// movement.
		UpdateEnvironment();
	}
	
	/**
	 * Update values related to the material given by the battle stage.
	 */
	virtual public void UpdateEnvironment () {
		// Distance ignores height, so enemies on a ledge above the hero count as close.
		distanceToTarget = XMath.XZDistance(ActionEngine.instance.environment.heroPosition, transform.position);
		currentArea = GetCurrentArea();
	}
	
	/**
	 * Changes next action to perform, used by the state machine internally.
	 * 
	 * @param p_intention
	 * Action to do next
	 */
	virtual public void ChangeIntention(EnemyActions p_intention) {
		intention = p_intention;
	}
	
	/**
	 * Stops movement
	 */
	private void Stop(){
		groundMovement = Vector3.zero;
	}
		
	/**
	 * Handles calculations to damage the enemy, used to implement hit behavior
	 * 
	 * @param p_damage
	 * Amount to be substracted to enemy's energy.
	 */
	virtual public void Damage( float p_damage ){
		
		// A dead enemy ignores further damage, so the death is reported only once.
		if (intention == EnemyActions.DEAD) {
			return;
		}
		energy -= p_damage;
		
		if( energy <= 0 ) {
			ChangeIntention( EnemyActions.DEAD );
			LevelManager.instance.EnemyHasDied(type);

			// A life power-up can drop only while the hero's energy is under 0.4, with chance
			// powerUpChance, at 0.1 one kill in ten.
			if( ActionEngine.instance.environment.hero.energy < 0.4f )
			{
				float random = UnityEngine.Random.Range(0f,1f);

				if ( random < powerUpChance )
				{
					GameObject.Instantiate(lifePowerUp, transform.position + Vector3.up, Quaternion.identity);
				}
			}
		}
		else ChangeIntention( EnemyActions.HIT );
	}
		
	public NavArea GetCurrentArea()
	{
		RaycastHit info;
		
		// Looks down up to 10 units from one unit above the feet; returns null when no nav area
		// lies below.
		if ( Physics.Raycast(transform.position + Vector3.up, -Vector3.up, out info, 10f, ActionEngine.instance.environment.navAreaCheckMask ) ) {
			return info.collider.GetComponent<NavArea>();
		}
		
		return null;
	}
}
