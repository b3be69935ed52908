/*
 * Each LateUpdate, copies the target's position into selected axes plus an offset, then clamps
 * selected axes; unselected axes keep their current values.
 */
using UnityEngine;

public class Follower : MonoBehaviour
{
	public Transform target;
	
	public bool constrainedX = false, constrainedZ = false, constrainedY = false;
	public bool followX = false, followZ = false, followY = false;
	
	public float minX, maxX, minZ, maxZ, minY, maxY;
	
	public float offsetX, offsetY, offsetZ;
	
	void LateUpdate(){
		Vector3 nextPosition = transform.position;
		
		if( followX ){ 
			nextPosition.x = target.position.x + offsetX; 
		}
		if( followY ){
			nextPosition.y = target.position.y + offsetY;
		}
		if( followZ ){ 
			nextPosition.z = target.position.z + offsetZ;
		}
		
		// Clamping runs after the offset is added, e.g. target x 12 with offset 0 and range 0 to
		// 10 yields 10.
		if( constrainedX ){
			nextPosition.x = Mathf.Clamp(nextPosition.x, minX, maxX);
		}
		
		if( constrainedY ){
			nextPosition.y = Mathf.Clamp(nextPosition.y, minY, maxY);
		}
		
		if( constrainedZ ){
			nextPosition.z = Mathf.Clamp(nextPosition.z, minZ, maxZ);
		}
		 
		transform.position = nextPosition;
	}
}
