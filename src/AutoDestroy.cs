/*
 * Destroys its GameObject once the countdown in time reaches zero.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour {

	public float time;
	
	void Update () {
		time -= Time.deltaTime;
		if (time <= 0) Destroy(gameObject);
	}
}
