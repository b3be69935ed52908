/*
 * Launches this body away from the hero with a random hit sound, then after five seconds destroys
 * it and spawns a death effect.
 */
using UnityEngine;

public class Ragdoll : MonoBehaviour 
{

	public AudioClip[] hitSounds;
	public GameObject deathEffect;

	private float timer = 5;

	// Use this for initialization
	void Start () 
	{
		rigidbody.velocity = (transform.position - ActionEngine.instance.environment.heroPosition).normalized * 100 + Vector3.up;

		audio.clip = hitSounds[UnityEngine.Random.Range(0,hitSounds.Length)];
		audio.Play();
	}

	void Update()
	{
		if (timer <= 0) {
			Destroy(gameObject);
			Instantiate(deathEffect, transform.position, Quaternion.identity);
		}

		timer -= Time.deltaTime;
	}

}
