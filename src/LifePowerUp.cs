/*
 * Health pickup: when a collider with targetTag enters, it adds valueEffect to the hero's energy
 * unless energy is already full, and the setter caps the result at 1. It then spawns its effect
 * and destroys itself either way.
 */
using UnityEngine;

public class LifePowerUp : MonoBehaviour 
{
	public float valueEffect;
	
	public string targetTag;
	
	public GameObject pickUpEffect;
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == targetTag)
		{
			if(ActionEngine.instance.environment.hero.energy < 1)
			{
				ActionEngine.instance.environment.hero.energy += valueEffect;
			}

			Instantiate(pickUpEffect, transform.position, Quaternion.identity);
			Destroy(gameObject);
		}
	}
}
