using System;
using UnityEngine;
using com.aquiris.math;

/**
 * Analize raycast and decide if the entity should perform it's original movement or not.
 */
[Serializable]
public class PathSolver {
		
	/** Ways where the entity will send a ray to test if the way is free or blocked */
	public Vector3[] directionsToSee;
	
	/** Distance of the raycast to be performed at each way */
	public float[] viewDistance;

	/** Mask to check for possible collisions */
	public LayerMask obstacleLayer;
	
	/** Temp direction the entity may move to */
	private Vector3 direction;
	
	/** Indicates for the right side, wether there is some obstacle is blocking the way or not */
	private Transform oldRight;

	/** Indicates for the left side, if there is some obstacle is blocking the way or not */
	private Transform oldLeft;

	private bool lastEscapeRight;

	/**
	 * Calculates a new direction to turn to if an obstacle was found.
	 * 
	 * @p_entity
	 * Entity that is running the rays to detect obstacles.
	 * 
	 * @p_goal
	 * Position where the entity wants to move towards.
	 * 
	 * @returns
	 * A new direction if a path is blocked or not otherwise.
	 */
	public PathInfo Solve(Transform p_entity, Vector3 p_goal) {
		PathInfo result = new PathInfo();
		
		result.blockedDirections = new bool[directionsToSee.Length];
		result.obstacles = new Transform[directionsToSee.Length];
		
		// All rays start 0.3 units above the entity's position.
		Vector3 entityPosition = p_entity.position;

		// This position is used to offset the center of the raycasts
		Vector3 offset = new Vector3(0,0.3f,0);

		Vector3 origin = entityPosition + offset;
		
		Vector3 entityFoward = p_entity.forward;
		
		Vector3 toGoal = p_goal - origin;
		
		Vector3 goalDirection = toGoal.normalized;
		
		RaycastHit hit;
		
		//Send a raycast to the hero/goal
		if ( !Physics.Raycast(origin, goalDirection, out hit, 5f, obstacleLayer ) ) {	
			Debug.DrawRay(origin, goalDirection * 5f, Color.yellow);
			
			result.direction = goalDirection;
			
			return result;
		}
		else {
			Obstacle obstacle = hit.collider.GetComponent<Obstacle>();
				
			if(obstacle != null) {
				// Against an Obstacle the entity steers for its escape point nearest the goal.
				direction = (obstacle.GetBestExit(p_goal) - origin).normalized;
				Debug.DrawRay(origin, direction*(obstacle.GetBestExit(p_goal) - origin).magnitude, Color.yellow);
			}
			else {
				direction = goalDirection;
			}
		}

		// The ray will rotate around the entity
		for(int i=0; i<directionsToSee.Length; i++) {				
			// Each probe direction is local to the entity and flattened to XZ, so probes turn with
			// it.
			Vector3 testDirection = XMath.XZPosition(p_entity.TransformDirection(directionsToSee[i]));

			// viewDistance must have at least as many entries as directionsToSee.
			if ( Physics.Raycast(origin, testDirection, out hit, viewDistance[i], obstacleLayer) ) {		
				Vector3 obstacleNormal = XMath.XZPosition(hit.normal).normalized;

				result.blockedDirections[i] = true;
				result.obstacles[i] = hit.transform;

				// Only surfaces facing the entity bend the direction; any other hit resets it to
				// straight ahead.
				if ( Vector3.Dot (entityFoward, obstacleNormal) < 0 ) {
					direction += Vector3.Reflect(testDirection, obstacleNormal) * 
						Mathf.Abs(Mathf.Tan(Vector3.Angle(entityFoward, Vector3.Reflect(testDirection, obstacleNormal)) * Mathf.Deg2Rad));
					Debug.DrawRay(hit.point, Vector3.Reflect(testDirection, obstacleNormal)* 
						Mathf.Abs(Mathf.Tan(Vector3.Angle(entityFoward, Vector3.Reflect(testDirection, obstacleNormal)) * Mathf.Deg2Rad)), Color.red);
				}
				else { 
					direction = entityFoward;
				}

				Debug.DrawRay(origin, testDirection * hit.distance, Color.yellow);
			}
			else {
				Debug.DrawRay(origin, testDirection * viewDistance[i], Color.green);
			}
		}

		// The first two probes count as right and left; with both blocked the entity sidesteps. At
		// least two probes are needed.
		if(result.blockedDirections[0] && result.blockedDirections[1]) {
			// A side that was clear last frame is preferred; with both blocked before, the last
			// escape side is kept.
			if (oldRight == null ) {
				direction = p_entity.right;
				lastEscapeRight = true;
			} else if(oldLeft == null) {
				direction = -p_entity.right;
				lastEscapeRight = false;
			} else {
				if (lastEscapeRight) {
					direction = p_entity.right;
				}
				else {
					direction = -p_entity.right;
				}
			}
		}

		// Stored for the next call to decide which side was blocked.
		oldRight   = result.obstacles[0];
		oldLeft = result.obstacles[1];

		
		result.direction = direction;

	return result;
	}
}
