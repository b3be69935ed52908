/*
 * Launches a physics projectile. Shoot either applies a plain impulse or solves for a starting
 * velocity that lands on a target after a given time under an extra sideways acceleration.
 * FixedUpdate feeds in that acceleration until the time runs out or the first collision stops it.
 */
using UnityEngine;

using com.aquiris.math;
using com.aquiris.com.aquiris.manager;
using com.aquiris.poolers;

public class Projectile : MonoBehaviour
{

	protected new Rigidbody rigidbody;
	protected float currentGravityX;
	protected float currentGravityZ;
	protected float timeToApplySideGravity;

	protected virtual void  Awake()
	{
		rigidbody = base.rigidbody;
	}
	
	protected virtual void FixedUpdate()
	{
		if(timeToApplySideGravity > 0)
		{
			Vector3 gravity = Vector3.zero;
			gravity.x = currentGravityX;
			gravity.z = currentGravityZ;
			
			// VelocityChange with gravity·deltaTime each step adds a constant acceleration of
			// gravity per second, regardless of mass.
			rigidbody.AddForce(gravity * Time.deltaTime, ForceMode.VelocityChange);
			
			timeToApplySideGravity -= Time.deltaTime;
		}
	}
	
	public void	 Shoot(Vector3 force)
	{
		rigidbody.velocity = Vector3.zero;
		rigidbody.AddForce(force, ForceMode.Impulse);
	}

	public void Shoot(Vector3 p_position, float p_time, float p_gravityX, float p_gravityZ)
	{
		rigidbody.velocity = Vector3.zero;

		Vector3 velocity = Vector3.zero;
		velocity.x = (p_position.x - transform.position.x - p_gravityX * p_time * p_time * 0.5f) / p_time;
		velocity.z = (p_position.z - transform.position.z - p_gravityZ * p_time * p_time * 0.5f) / p_time;
		// Solved from p = p0 + v·t + g·t²/2: a target at the same height with t 2 and gravity -9.8
		// gives vy = 19.6/2 = 9.8; a p_time of 0 divides by zero.
		velocity.y = (p_position.y - transform.position.y - Physics.gravity.y * p_time * p_time * 0.5f) / p_time;

		currentGravityX = p_gravityX;
		currentGravityZ = p_gravityZ;

		timeToApplySideGravity = p_time;

		rigidbody.velocity = velocity;
	}

	public Vector3 PredictedPosition(float time)
	{
		Vector3 point = transform.position;
		point.x += rigidbody.velocity.x * time;
		point.z += rigidbody.velocity.z * time;
		// Assumes -9.8 vertical acceleration and no sideways acceleration.
		point.y += rigidbody.velocity.y * time + -9.8f * time * time * 0.5f;
		
		return point;
	}

	public float TimeToReach(Vector3 p_position)
	{
		// Horizontal distance over horizontal speed; zero horizontal speed gives infinity or NaN.
		return XMath.XZDistance(p_position, transform.position) / XMath.XZPosition(rigidbody.velocity).magnitude;
	}

	protected virtual void OnCollisionEnter(Collision collision)
	{
		// A negative value makes FixedUpdate stop the sideways push after impact.
		timeToApplySideGravity = -1;
	}

}
