/*
 * Timed fuse. travelTime counts down each frame, and when it reaches zero the grenade enables its
 * hit box, freezes its rigidbody, sends an Explode message, plays a random explosion sound and
 * removes this component.
 */
using UnityEngine;

public class Grenade : Projectile
{
	#region public fields
	public float travelTime;
	public EnemyHitBox hitBox;
	public AudioClip[] explosionSounds;
	#endregion
	
	#region private fields
	private bool exploded = false;
	#endregion
	
	#region monobehavior methods
	private void Start()
	{
		exploded = false;
	}
	
	public void Update () 
	{
		if (travelTime <= 0 && !exploded)
		{
			hitBox.gameObject.active = true;
			rigidbody.isKinematic = true;
			exploded = true;
			SendMessage("Explode");
			audio.PlayOneShot(explosionSounds[Random.Range(0, explosionSounds.Length)]);
			Destroy(this);
		}
		travelTime -= Time.deltaTime;
	}
	#endregion
}
