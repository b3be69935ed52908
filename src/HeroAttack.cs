/*
 * Drives one attack move from its animation clip. Each frame it converts clip time to a 60 fps
 * frame number, classifies it as PRE_HIT, HIT or POST_HIT, and uses that phase to time the sound,
 * spawned effects, hit boxes and camera shake. Exit moves let input cancel into another
 * HeroAttack, either at once or buffered until recovery, by setting hero.currentBehavior directly
 * rather than going through ChangeAction. Hit boxes report contacts back through HitBoxCollision,
 * which feeds the combo counter and damages the enemy. The attack ends in IDLE when the clip
 * finishes, or in RUN if the player moves late in recovery.
 */
using UnityEngine;
using P31;
using com.aquiris.math;

public class HeroAttack : HeroBehavior
{
	
	/// <summary>
	/// Inclusive frame window, at 60 per second, during which the attack counts as HIT; frames
	/// before it are PRE_HIT and frames after it are POST_HIT.
	/// </summary>
	public int startHitFrame;
	public int endHitFrame;
	
	[HideInInspector]
	public int totalFrames;
	
	[HideInInspector]
	public HeroAttackState currentState;
	
	public AttackNode[] exitMoves;
	
	[HideInInspector]
	public HeroAttack nextAttack;
	
	[HideInInspector]
	public HeroAttack bufferedAttack;
	
	public float cameraZoom = 1;
	
	public VisualEffect[] visualEffects;
	
	public float power;
	
	public bool shakeCamera;
	public float shakeAmount;
	public int shakeTimes;
	public int shakeFrame;
	public float positionShake;
	
	private bool shaked;
	
	private bool attackSoundPlayed;
	
	public GameObject hitEffect;
	
	public HeroHitBox[] hitBoxes;
	
	protected int currentFrame;
	
	public override void Start()
	{
		base.Start();
		
		// Clip length in seconds times 60, so a 0.75 s clip gives 45 frames.
		totalFrames = (int)(animationClip.length * 60);
		
		hero.animation[animationClip.name].speed = animationSpeed;
		referenceAnimation[animationClip.name].speed = animationSpeed;
	}

	public override void OnEnable ()
	{
		base.OnEnable ();
		
		// The level-six combo stat is tied to this exact object name; each time it starts counts.
		if(name == "StrongBlow4_lv_4")
		{
			hero.totalLevelSixCombo++;
			AchievementManager.SendStat(StatsData.ON_LEVEL6_COMBO_END, hero.totalLevelSixCombo);
		}
		
		// Rewinding before the crossfade makes a repeated attack restart from frame 0 instead of
		// continuing.
		hero.animation[animationClip.name].time = 0;
		hero.animation.CrossFade(animationClip.name);
		
		// Per-activation flags are reset here so a reused attack component plays its sound, shake
		// and effects again.
		bufferedAttack = null;
		
		shaked = false;
		
		attackSoundPlayed = false;
		
		// Hit boxes point at this attack so their collisions call back here; Update keeps them
		// inactive until the HIT phase.
		for(var i = 0; i < hitBoxes.Length; i++)
		{
			hitBoxes[i].currentAttack = this;
		}
		
		for(int i = 0; i < visualEffects.Length; i++)
		{
			visualEffects[i].done = false;
		}
		
		// The zoom holds for the attack's lifetime; OnDisable sets it back to 1.
		ActionEngine.instance.gamePlayCamera.zoomFactor = cameraZoom;
	}
	
	public void OnDisable()
	{
		for(var i = 0; i < hitBoxes.Length; i++)
		{
			hitBoxes[i].gameObject.active = false;
		}
		
		ActionEngine.instance.gamePlayCamera.zoomFactor = 1;
	}

	public override void Update()
	{
		base.Update();
		
		// At an animation time of 0.4 s, the frame is 24.
		currentFrame = (int)(hero.animation[animationClip.name].time * 60);
		
		if(currentFrame < startHitFrame)
		{
			currentState = HeroAttackState.PRE_HIT;
		}
		else if(currentFrame > endHitFrame)
		{
			currentState = HeroAttackState.POST_HIT;
		}
		else
		{
			currentState = HeroAttackState.HIT;
		}
		
		if(!attackSoundPlayed && currentState == HeroAttackState.HIT)
		{
			hero.PlayAttackSound();
			attackSoundPlayed = true;
		}
		
		for(int i = 0; i < visualEffects.Length; i++)
		{
			// Each effect spawns once per activation, on the first frame past its frame number, at
			// an offset rotated into the hero's facing. Child effects then follow the hero.
			if(!visualEffects[i].done && currentFrame > visualEffects[i].frame)
			{
				GameObject visualEffect = Instantiate(visualEffects[i].effect, hero.transform.position + hero.transform.TransformDirection(visualEffects[i].offSet), Quaternion.identity) as GameObject;
				if(visualEffects[i].child)
					visualEffect.transform.parent = hero.transform;
				visualEffects[i].done = true;
			}
		}
		
		for(var i = 0; i < hitBoxes.Length; i++)
		{
			// Hit boxes are live only during HIT, so contact before or after the window does
			// nothing.
			hitBoxes[i].gameObject.active = currentState == HeroAttackState.HIT;
		}
		
		Transform c = ActionEngine.instance.gamePlayCamera.transform;
		
		Vector3 direction;
		// Camera-relative stick input, flattened to the ground plane, lets the player turn the
		// hero during the attack at a slerp rate of 10 per second.
		direction = c.TransformDirection(new Vector3(Input.GetAxisRaw("Horizontal"), 0, Input.GetAxisRaw("Vertical")));
		direction.y = 0;
		
		if(direction != Vector3.zero)
		{
			hero.transform.rotation = Quaternion.Slerp(hero.transform.rotation, Quaternion.LookRotation(direction), 10f * Time.deltaTime);
		}
		
		// An exit move's activated flag becomes true once the hero reaches its level and stays
		// set. A move tagged PRE_HIT also accepts input during HIT. BUFFER stores the attack to
		// start at POST_HIT, while INSTANT swaps now, and the return skips the end checks for this
		// frame.
		if(exitMoves.Length > 0)
		{
			for(int i = 0; i < exitMoves.Length; i++)
			{
				if(!exitMoves[i].activated)
				{
					if(hero.level >= exitMoves[i].availableAtLevel)
						exitMoves[i].activated = true;
					else
						continue;
				}
				
				if(Input.GetButtonDown(exitMoves[i].button.ToString().ToLower()))
				{
					if((currentState == exitMoves[i].state) 
						|| (currentState == HeroAttackState.HIT && exitMoves[i].state == HeroAttackState.PRE_HIT))
					{
						switch(exitMoves[i].type)
						{
							case CancelationType.BUFFER:
								bufferedAttack = exitMoves[i].attack;							
							break;
							
							case CancelationType.INSTANT:
								nextAttack = exitMoves[i].attack;
								hero.currentBehavior = nextAttack;
								Deactivate();
								hero.currentBehavior.enabled = true;
								return;
						}
					}
				}
			}
		}
		
		// A buffered attack starts on the first recovery frame; with endHitFrame 30, it fires at
		// frame 31.
		if(bufferedAttack != null && currentState == HeroAttackState.POST_HIT)
		{
			nextAttack = bufferedAttack;
			hero.currentBehavior = nextAttack;
			Deactivate();
			hero.currentBehavior.enabled = true;
			return;
		}
		
		// Reaching 99% of the clip returns to IDLE. Otherwise, from 21 frames past endHitFrame
		// onward, stick input cancels the attack into RUN.
		if(hero.animation[animationClip.name].normalizedTime >= 0.99f)
		{
			hero.ChangeAction(HeroAction.IDLE);
			Deactivate();
			return;
		}
		else if(currentFrame > endHitFrame + 20)
		{
			if(Input.GetAxisRaw("Horizontal") != 0 || Input.GetAxisRaw("Vertical") != 0)
			{
				hero.ChangeAction(HeroAction.RUN);
				Deactivate();
			}
		}
		
		// The shake fires once per activation, on the first frame past shakeFrame.
		if(shakeCamera && !shaked && currentFrame > shakeFrame)
		{
			shaked = true;
			ActionEngine.instance.gamePlayCamera.Shake(shakeAmount, shakeTimes, positionShake);
		}
	}
	
	/// <summary>
	/// Besides the base deactivation, clears the hit boxes' back-references so a late trigger finds
	/// no attack and ignores the contact.
	/// </summary>
	public override void Deactivate ()
	{
		base.Deactivate ();
		
		for(var i = 0; i < hitBoxes.Length; i++)
		{
			hitBoxes[i].gameObject.active = false;
			hitBoxes[i].currentAttack = null;
		}
	}
	
	/// <summary>
	/// Each reported contact counts a combo hit and applies power as damage. The hit effect appears
	/// one unit above the enemy's position.
	/// </summary>
	public void HitBoxCollision(BasicEnemy p_enemy, HeroHitBox p_box)
	{
		ActionEngine.instance.comboManager.Hit();
		
		p_enemy.Damage(power);
		
		if(hitEffect != null)
			Instantiate(hitEffect, p_enemy.transform.position + Vector3.up, Quaternion.identity);
	}
}
