using UnityEngine;
using System;

/**
 * Controls behavior execution for all characters obects
 */
[Serializable]
public class CharacterBehavior : MonoBehaviour {
	//-------------------------------------------------------------
	// EXPOSED VARIABLES
	//-------------------------------------------------------------
	
	/** Animation asociated to the character movement */
	public AnimationClip animationClip;

	/** Flag to indicate if the animation should translate the object or not */
	public bool useAnimationTranslate;
	
	/** Reference to the animation used for transform calculation */
	public Animation referenceAnimation;
	
	/** Reference to the transform that holds every important information about the movement*/
	public Transform referenceTransform;
	
	/** The speed the animation should be played */
	public float animationSpeed = 2.2f;

	//-------------------------------------------------------------
	// VARIABLES
	//-------------------------------------------------------------
	
	Vector3 oldRefPosition;
	
	bool firstFramePassed;

	Vector3 animationAcc;
	
	Vector3 animationAccAcumulated;

	/** Component on the behavior parent transform - this is used to translate a physics based object */
	private BasePlayer rbBasePlayer;
	
	/** Component on the behavior parent transform - this is used to translate a difference in the object position */
	private CCBasePlayer ccBasePlayer;
	
	private BehaviorResult _result;

	/// <summary>
	/// Success or failure turns the behavior off; other values are just stored.
	/// </summary>
	public BehaviorResult result {
		get { 
			return _result;
		}
		set {
			switch(value) {
				case BehaviorResult.SUCCESS:
					Deactivate();
					enabled = false;
				break;
				
				case BehaviorResult.FAIL:
					Deactivate();
					enabled = false;
				break;				
			}
			
			_result = value;
		}
	}
		
	public virtual void OnEnable () {
		//initialize the first animation frame
		firstFramePassed = false;

		if(useAnimationTranslate) {
			// The reference clip restarts from its start so translation is measured from a known
			// pose.
			referenceAnimation[animationClip.name].time = 0;
			referenceAnimation.Play();
		}
		
		if ( rbBasePlayer == null ) {
			rbBasePlayer = transform.root.GetComponent<BasePlayer>();
		}
		
		if ( ccBasePlayer == null ) {
			ccBasePlayer = transform.root.GetComponent<CCBasePlayer>();
		}
	}
	
	public virtual void Start()
	{

	}
	
	public virtual void Update () {
		//store the reference transform position before the animation moves it
		if(useAnimationTranslate) {
			// Read before animation runs; LateUpdate then measures how far the animation moved it
			// this frame.
			oldRefPosition = referenceTransform.localPosition;
		}
	}

	public virtual void Deactivate()
	{

		enabled = false;
	}
	
	public virtual void LateUpdate () {
			if(!useAnimationTranslate) {
				return;
			}
			
			// The first frame after enabling is skipped since no valid previous position exists
			// yet.
			if(!firstFramePassed) {
				firstFramePassed = true;
				return;
			}
			
			//find the offset of this frame translation from the reference transform
			animationAcc = Vector3.zero;
			animationAcc.x = referenceTransform.localPosition.x-oldRefPosition.x;
			animationAcc.y = referenceTransform.localPosition.y-oldRefPosition.y;
			animationAcc.z = referenceTransform.localPosition.z-oldRefPosition.z;
			
			//apply the translation
			animationAccAcumulated += animationAcc;

			if( ccBasePlayer != null ) {				
				// A character controller moves at once using this frame's offset as a velocity over
				// this frame.
				ccBasePlayer.Move(ccBasePlayer.transform.TransformDirection(animationAcc) / Time.deltaTime);
			}
	}
	
	public virtual void FixedUpdate () {		
		if(useAnimationTranslate) {		
			if(rbBasePlayer != null) {
				// A physics based object moves by the summed offset, which is then cleared.
				rbBasePlayer.Move(rbBasePlayer.transform.TransformDirection(animationAccAcumulated) / Time.deltaTime);
			}

			animationAccAcumulated = Vector3.zero;			
		}
	}
}
