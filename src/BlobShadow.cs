using UnityEngine;

//Make from this object a Blob shodow target
public class BlobShadow : MonoBehaviour{
	private Transform	parent;
	private Transform	thisTransform;
	private RaycastHit	hitInfo;
	
	//Blob will be only visible in these layers
	public LayerMask layer;
	
	void Start(){
		thisTransform = transform;
		parent = thisTransform.parent;
		if (parent == null){
			Destroy(this);
			return;
		}
	}
	
	void Update(){
		// Casts from one unit above the parent, so the floor is still hit when the parent stands
		// on it; ground more than 20 units down leaves the blob where it was.
		if (Physics.Raycast(parent.position + Vector3.up, -Vector3.up, out hitInfo, 20, layer)){
			//position the blob exactly above the target,
			//with a few pixels of offset
			thisTransform.position = hitInfo.point + new Vector3(0,0.05f,0);
			// Tilts the blob to lie flat on sloped ground.
			thisTransform.rotation = Quaternion.FromToRotation(Vector3.up, hitInfo.normal);
		}
	}
}
