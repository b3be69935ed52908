using UnityEngine;
using com.aquiris.math;

/**
 * Defines behavior for random walking
 */
[System.Serializable]
public class Wander : GoTo {
	/**
	 * Count time until choose a new random point on the map to move to. The count resets after successfully choosing a new point. 
	 */
	private float elapsedTime;
	
	/**
	 * Used to indicates if ita time to choose a new random point on the map.
	 */
	private bool choosedPoint;

	/**
	 * Time (in seconds) to wait before choose a new point to walk to when the current point was reached.
	 */
	public float wanderRate;
	
	private float oldEntitySpeed;

	public override void Start()
	{
		base.Start();
		// Wandering plays its clip at a fixed 1.5 speed, overriding the speed set by the base
		// Start.
		entity.animation[animationClip.name].speed = 1.5f;
	}

	public override void OnEnable()
	{
		base.OnEnable();
		int nodesLength = ActionEngine.instance.environment.currentStageGraph.nodes.Length;
		// Any node of the stage graph may be chosen; the graph must have at least one node or
		// Random.Range returns 0 and the index fails.
		goal = ActionEngine.instance.environment.currentStageGraph.nodes[Random.Range(0,nodesLength)].center.position;
		elapsedTime = 0;
		
		// The current speed is saved so it can be put back when leaving wander.
		oldEntitySpeed = speed;
	}
	
	public override void Update()
	{
		elapsedTime += Time.deltaTime;
		entity.animation.CrossFade( animationClip.name );
		base.Update ();
		float heroDistance = XMath.XZDistance(ActionEngine.instance.environment.heroPosition, entity.transform.position);

		// Wandering ends either when wanderRate seconds have passed or when the hero comes within
		// actionRadius on the XZ plane.
		if ( elapsedTime > wanderRate || heroDistance < entity.actionRadius ) {
			speed = oldEntitySpeed;
			entity.ChangeIntention(EnemyActions.CHASE);
			return;
		}
	}
}
