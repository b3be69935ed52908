using System;
using UnityEngine;
using com.aquiris.math;

public class Environment : MonoBehaviour {
	
	/**
	 * Current hero position on the stage, it is updated each frame
	 */
	[HideInInspector] public Vector3 heroPosition;
	
	/**
	 * Current hero position on the stage, it is updated each frame, ignoring Y value
	 */
	public Vector3 heroPosition2d;
	
	/**
	 * Reference to hero
	 */
	public Hero hero;

	/**
	 * Which area is hero currently in?
	 */
	public NavArea currentHeroArea;
	
	/**
	 * Graph of the current stage battle
	 */
	public NavGraph currentStageGraph;
	
	/**
	 * Mask to be used by raycasts that should check for nav stage areas
	 */
	public LayerMask navAreaCheckMask;

	private RaycastHit navAreaCheck;

	public float explosionDelay;

	private float originalDelay;

	public AudioClip[] explosionSounds;

	private float explosionTimer;

	private void Start()
	{
		explosionTimer = 0;
		// The inspector delay is kept as the base that each new random delay scales from.
		originalDelay = explosionDelay;
	}

	public void Update () {	
		heroPosition = hero.transform.position;
		heroPosition2d = XMath.XZPosition(heroPosition);

		// Same downward check as for enemies; currentHeroArea becomes null when the hero is off
		// the nav areas.
		if ( Physics.Raycast( hero.transform.position + Vector3.up, -hero.transform.up, out navAreaCheck, 10f, navAreaCheckMask ) ) {
			currentHeroArea = navAreaCheck.collider.GetComponent<NavArea>();
		} else {
			currentHeroArea = null;
		}

		EventualExplosion();
	}

	private void EventualExplosion()
	{
		if ( explosionTimer >= explosionDelay ) {
			// explosionSounds must hold at least one clip.
			audio.PlayOneShot(explosionSounds[UnityEngine.Random.Range(0,explosionSounds.Length)],1f);
			explosionTimer = 0;
			// The next explosion comes after 80 to 120 percent of the base delay; with 10 seconds,
			// between 8 and 12.
			explosionDelay = UnityEngine.Random.Range(0.8f,1.2f)*originalDelay;
			ActionEngine.instance.gamePlayCamera.Shake(0.5f,20,0.5f);
		}
		else {
			explosionTimer += Time.deltaTime;
		}
	}
}
