using UnityEngine;

/**
 * Controls behavior execution for hero objects
 */
public class HeroBehavior : CharacterBehavior {
	//-------------------------------------------------------------
	// CONST
	//-------------------------------------------------------------

	/** Entity that is performing the behavior */
	public Hero hero;
	
	/** Represents the name of the behavior, it should be the same as the state machine intention */
	public HeroAction action;

	//-------------------------------------------------------------
	// METHODS
	//-------------------------------------------------------------

	public override void Start()
	{
		// These overrides only forward to the base class and add nothing.
		base.Start();
	}

	public override void OnEnable ()
	{
		base.OnEnable ();
		
		// Without a hero set in the inspector, the hero is taken from the root object.
		if ( hero == null ) {
			hero = transform.root.GetComponent<Hero>();
		}
	}
	
	public override void Update ()
	{
		base.Update ();
	}

	public override void FixedUpdate ()
	{
		base.FixedUpdate ();
	}

	public override void LateUpdate ()
	{
		base.LateUpdate ();
	}
}
