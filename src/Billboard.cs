using UnityEngine;

//Make the object always face the camera
public class Billboard : MonoBehaviour{
	private Transform	camTransform;
	
	// Use this for initialization
	void Start () {
		camTransform = Camera.main.transform;
		// Camera.main is looked up once; a camera swapped in later is not followed.
		if (camTransform == null) Destroy(this);
	}
	
	void Update () {
		// Rotates toward the camera with world up kept, so the object tilts when the camera is
		// above or below it.
		transform.localRotation = Quaternion.LookRotation(camTransform.position - transform.position, Vector3.up);
	}
}
