/*
 * Moves a character through a CharacterController and handles gravity itself. movement.x and
 * movement.z are the wanted ground speed set by Move. movement.y is a vertical speed that
 * ApplyGravity builds up while airborne and that Jump sets. Each Update combines these with any
 * moving-platform shift into one displacement for controller.Move, then reads the controller's
 * grounded state. As a result isGrounded reports the previous frame's result, and controller and
 * transform exist only after Start.
 */
using UnityEngine;

public class CCBasePlayer : MonoBehaviour
{
	#region Core Variables
	public float gravity;
	public float jumpPower;
	public float height;
	public float radius;

	[HideInInspector]
	public CharacterController	controller;
	[HideInInspector]
	public Transform			transform;
	[HideInInspector]
	public GameObject			gameObject;
	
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
			// This is the average speed over the last Update's Move, from the positions saved
			// around it; a zero deltaTime gives a non-finite result.
			return (nextPosition - lastPosition) / Time.deltaTime;
		}
		
		set
		{
			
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
			if(!value)
			{
				groundMovement = Vector3.zero;
			}
		}
	}

	Vector3 lastPosition, nextPosition;
	
	private	bool _isGrounded;
	public bool isGrounded
	{
		get
		{
			return _isGrounded;
		}
		
		set
		{
			
		}
	}
	
	
	public bool hitGround
	{
		get
		{
			// True only while falling and touching something below during the last Move.
			return movement.y < 0 && (controller.collisionFlags & CollisionFlags.Below) != 0;
		}
		
		set
		{
			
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
				// Only halts Update and clears speeds; no physics component is switched.
				movement = Vector3.zero;
			}
		}
	}
	#endregion

	#region JumpThrough Controller Methods
	public virtual void  Start()
	{
		gameObject = base.gameObject;
		transform = gameObject.transform;

		activeGround = null;

		if(!(controller = (CharacterController)gameObject.GetComponent(typeof(CharacterController))))
		{
			controller = (CharacterController)gameObject.AddComponent(typeof(CharacterController));
			controller.height = height;
			// A centre at half height puts the bottom of the controller on the transform's
			// position.
			controller.center = new Vector3(0, height * 0.5f, 0);
		}
	}


	public	bool movingPlatformSupport;
	private Vector3 inAirDirection;

	private Vector3 currentGlobalPosition;
    private Vector3 currentLocalPosition;
	private Vector3 platformCompensation;

	private Vector3 currentDirection;

	private Vector3 actualMovement;

	private RaycastHit movingPlatformHit;

	[HideInInspector]
	public	bool oldGroundState;

	public virtual void  Update()
	{
		if(isKinematic) return;

		ApplyGravity();
		
		
		platformCompensation = Vector3.zero;
		
		// Calculate compensations to be applied after movement from moving platforms that the character does not control
		if(movingPlatformSupport)
		{

			if(activeGround != null)
			{
				Vector3 moved = activeGround.TransformPoint(currentLocalPosition);
				// The ground's travel since last frame, from the local point stored after the
				// previous move.
				platformCompensation = moved - currentGlobalPosition;
			}
			
			activeGround = null;
		}

		currentDirection = movement;

		// Handle the special cases when the character is forced not to be grounded
		if(!isGrounded)
		{
			// In case the character is moving, it controls the direction and stores it;
			// in case the user is not trying to move, use the stored directions until slow down

			if(isMoving)
			{
				currentDirection = movement;
				inAirDirection = movement;
			}
			else
			{
				currentDirection = inAirDirection;
				inAirDirection *= 0.95f;	// Decelerate to a stop in the apex
			}

			// On the frame the player leaves the ground, any downward speed kept while grounded is
			// dropped, so walking off a ledge starts the fall from zero.
			if(oldGroundState != _isGrounded && movement.y < 0)
				movement.y = 0;

		}

		actualMovement.x = currentDirection.x;
		actualMovement.y = movement.y;
		actualMovement.z = currentDirection.z;
		
		lastPosition = transform.position;
		
		// Speeds are scaled by deltaTime, but the platform shift is not, since it is already a
		// distance.
		controller.Move(actualMovement * Time.deltaTime + platformCompensation);
		
		nextPosition = transform.position;

		if(movingPlatformSupport)
		{
			// Did we hit anything while falling or moving
			if((controller.collisionFlags & CollisionFlags.Below) != 0)
			{
				// This ray has no layer mask, starts 1.5 above and reaches 0.1 below the feet;
				// whatever it hits becomes the ground to follow.
				if(Physics.Raycast(transform.position + transform.up * 1.5f, -transform.up, out movingPlatformHit, 1.6f))
				{
					activeGround = movingPlatformHit.transform;
					
				}
			}
		
			if(activeGround != null)
			{
				currentGlobalPosition = transform.position;
				currentLocalPosition = activeGround.InverseTransformPoint(transform.position);
			}
		}

		oldGroundState = _isGrounded;
		// Read after Move, so the next Update's checks use this frame's result.
		_isGrounded = controller.isGrounded;
	}

	void ApplyGravity()
	{
		// No gravity builds up while grounded, so the landing speed stays in movement.y and keeps
		// pressing the controller down until the ledge reset.
		if(!isGrounded)
		{
			movement.y += gravity * Time.deltaTime;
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
		// With jumpPower 2 and gravity -9.8 this is about 6.26; ApplyGravity uses the same
		// gravity, so the apex is roughly jumpPower high.
		movement.y = Mathf.Sqrt( 2 * jumpPower * Mathf.Abs(gravity) );
	}
	#endregion
}
