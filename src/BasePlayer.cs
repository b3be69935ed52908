/*
 * Drives a Rigidbody character. Start finds or adds the Rigidbody and CapsuleCollider. Move stores
 * the wanted ground speed, and Update writes it into the body's horizontal velocity each frame
 * while physics keeps the vertical part. Update also carries the player along with a moving ground
 * object by remembering its position relative to that object, and can raycast downward to set
 * isGrounded. The public rigidbody, transform and gameObject fields hide the inherited members and
 * stay null until Start runs, so every other member depends on Start running first.
 */
using System;
using UnityEngine;

public class BasePlayer : MonoBehaviour
{
	#region Core Variables
	[HideInInspector]
	public Rigidbody		rigidbody;
	[HideInInspector]
	public CapsuleCollider	collider;
	[HideInInspector]
	public Transform		transform;
	[HideInInspector]
	public GameObject		gameObject;
	
	[HideInInspector]
	public Transform		activeGround;	
	[HideInInspector]
	public Vector3			movement;
	#endregion

	#region Core Properties
	[HideInInspector]
	public Vector3 groundMovement
	{
		get
		{
			return new Vector3(movement.x, 0, movement.z);
		}
		set
		{
			movement.x = value.x;
			movement.z = value.z;
		}
	}
	
		
	public Vector3 head
	{
		get
		{
			// The transform's position is the feet, since the added collider is centred at half
			// height; with height 2 the head is 2 units above it.
			return transform.position + Vector3.up * height;
		}
		
		set
		{
			transform.position = value - Vector3.up * height;
		}
	}
	
	public Vector3 velocity
	{
		get
		{
			return rigidbody.velocity;
		}
		set
		{
			rigidbody.velocity = value;
		}
	}

	public Vector3 groundVelocity
	{
		get
		{
			return new Vector3(velocity.x, 0, velocity.z);
		}
		set
		{
			velocity = new Vector3(value.x, velocity.y, value.z);
		}
	}
	
	public bool isMoving
	{
		get
		{
			return groundMovement != Vector3.zero;
		}
		
		set
		{
			// Setting true changes nothing; only false clears the horizontal input, and movement.y
			// is left as it was.
			if(!value)
			{
				groundMovement = Vector3.zero;
			}
		}
	}

	
	
	public bool calculateGround;
	private	bool _isGrounded;
	public bool isGrounded
	{
		get
		{
			return _isGrounded;
		}
		
		set
		{
			_isGrounded = value;
		}
	}
	
	private bool _isKinematic;
	public bool isKinematic
	{
		get
		{
			return _isKinematic;
		}
		
		set
		{
			_isKinematic = value;

			if(_isKinematic)
			{
				movement = Vector3.zero;
			}
		
			// Needs the rigidbody that Start assigns, so this setter cannot be used before Start.
			rigidbody.isKinematic = value;
		}
	}
	#endregion

	#region Ground Tester
	public GroundTester groundTester;
	#endregion

	#region Base Settings
	public float gravity	= -9.8f;
	public float jumpPower	= 2f;
	public float height	= 2.0f;
	public float radius	= 1.0f;	
	#endregion

	#region Moving Ground compensation Settings
	public bool movingPlatformSupport;
	private Vector3 inAirDirection;
	private Vector3 currentGlobalPosition;
    private Vector3 currentLocalPosition;
	private Vector3 platformCompensation;
	#endregion

	private float currentSpeed;
	private Vector3 currentDirection;
	private Vector3 cachedVelocity;

	[HideInInspector]
	public bool oldGroundState;

	#region Start Method
	public virtual void  Start()
	{
		gameObject = base.gameObject;
		transform = gameObject.transform;

		activeGround = null;
		
		if(!calculateGround)
		{
			isGrounded = false;
		}

		if(!(rigidbody = gameObject.GetComponent<Rigidbody>()))
		{
			rigidbody = gameObject.AddComponent<Rigidbody>();
			// Only a body added here is configured, with rotation frozen and collisions off; an
			// existing Rigidbody keeps its own settings.
			rigidbody.freezeRotation = true;
			rigidbody.detectCollisions = false;
		}
		
		if(!(collider = gameObject.GetComponent<CapsuleCollider>()))
		{
			collider = gameObject.AddComponent<CapsuleCollider>();
			collider.height = height;
			// A centre at half height puts the bottom of the capsule on the transform's position.
			collider.center = new Vector3(0, height * 0.5f, 0);
		}
	}
	#endregion

	private void CalculatePlatformCompensation()
	{
		if(activeGround != null)
		{
			Vector3 moved = activeGround.TransformPoint(currentLocalPosition);
			// This is where the point stored last frame in the ground's local space is now, minus
			// where the player was then, which gives the ground's own travel: a platform that slid
			// 0.1 along x gives (0.1, 0, 0).
			platformCompensation = moved - currentGlobalPosition;
		}
		
		// Cleared so that compensation only applies when the end of this Update finds ground
		// again.
		activeGround = null;
	}

	#region Update Method
	public virtual void  Update()
	{
		if(isKinematic) return;
		
		platformCompensation = Vector3.zero;
		
		// Calculate compensations to be applied after movement from moving platforms that the character does not control
		if(movingPlatformSupport)
		{
			CalculatePlatformCompensation();
		}
		
		currentDirection = movement;
		
		// In the air the last moving direction carries on, slowing down while there is no input
		if(!isGrounded)
		{
			if(isMoving)
			{
				inAirDirection = movement;
			}
			else
			{
				currentDirection = inAirDirection;
				// The speed decays each airborne frame without input: after 10 frames 0.95^10 ≈
				// 0.60 of the stored speed remains.
				inAirDirection *= 0.95f;
			}
		}
		
		// The height is left to gravity
		rigidbody.velocity = new Vector3(currentDirection.x, rigidbody.velocity.y, currentDirection.z);
		// The platform shift is applied to the position directly, on top of the player's own
		// velocity.
		transform.position += platformCompensation;
		
		oldGroundState = isGrounded;
		
		if(calculateGround)
		{
			RaycastHit groundHit;
			// The ray starts 1.5 up and is 1.6 long, so ground up to 0.1 below the feet counts;
			// groundTester must be assigned whenever calculateGround is on.
			isGrounded = Physics.Raycast(transform.position + transform.up * 1.5f, -transform.up, out groundHit, 1.6f, groundTester.layerMask);
			groundTester.touchedGround = isGrounded ? groundHit.transform : null;
			
			if(movingPlatformSupport)
			{
				activeGround = groundTester.touchedGround;
			}
		}
		
		if(movingPlatformSupport && activeGround != null)
		{
			currentGlobalPosition = transform.position;
			// These positions are recorded after this frame's move for the next
			// CalculatePlatformCompensation.
			currentLocalPosition = activeGround.InverseTransformPoint(transform.position);
		}
	}
	#endregion

	#region Movement Methods
	public virtual void	Move(Vector3 p_movement)
	{
		movement.x = p_movement.x;
		movement.z = p_movement.z;
	}
	
	public void	Jump()
	{
		inAirDirection.x = movement.x;
		inAirDirection.z = movement.z;
		
		rigidbody.velocity = new Vector3(
			rigidbody.velocity.x, 
			Mathf.Sqrt(2 * jumpPower * Mathf.Abs(gravity)), 
			rigidbody.velocity.z);
	}
	#endregion
}

[System.Serializable]
public class GroundTester
{
	private RaycastHit groundHit;
	private Ray ray;
	
	public bool debugMode;
	public LayerMask layerMask;
	[HideInInspector]
	public	Transform touchedGround;
}
