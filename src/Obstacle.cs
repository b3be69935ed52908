using UnityEngine;
using com.aquiris.math;

public class Obstacle : MonoBehaviour {
	/**
	 * Representarion of safe touch points to escape the obstacle.
	 */
	public Transform[] escapePoints;

	/**
	 * Increases search for best exit value where a entity can leave the air for a shorter time. The less time the air is used, the safer the escape usually is.
	 * 
	 * @param p_desiredGoal
	 * Where the entyty wants to go next.
	 * 
	 * @returns
	 * The better escape point where a entity can escale with the less time possible being in the air.
	 */
	public Vector3 GetBestExit(Vector3 p_desiredGoal) {
		// Picks the escape point closest on the XZ plane to the goal, not to the entity.
		float distance = float.PositiveInfinity;
		
		// With no escape points the goal itself is returned.
		Vector3 exit = p_desiredGoal;
				
		for(int j=0; j<escapePoints.Length; j++) {
			float dist = XMath.XZDistance(p_desiredGoal, escapePoints[j].position);
			
			if(dist < distance) {
				distance = dist;
				exit = escapePoints[j].position;
			}
		}
		
		return exit;
	}
}
