/*
 * Central controller for the player character: each frame it reads input according to the current
 * action and swaps which HeroBehavior component is enabled. Start gathers the behaviors under a
 * child named Behaviors and indexes them, along with the normal and special attacks, into
 * dictionaries keyed by action or button; these lookups throw if a key is duplicated or absent.
 * ChangeAction is the switch point that behaviors call back into; for every action except ATTACK
 * it disables the old behavior and enables the one mapped to the new action. Energy and the
 * special bar push their values to the avatar menu whenever they are set, and score drives
 * level-ups.
 */
using UnityEngine;
using System.Collections.Generic;
using com.aquiris;

public partial class Hero : CCBasePlayer
{
	
	[HideInInspector]
	public int level;
	
	public int[] scorePerLevel;
	
	public float _energy;
	/// <summary>
	/// Health fraction, clamped to 0..1 on every set. The avatar menu is given 1 - energy, so a
	/// hero at 0.25 shows 0.75 through SetSpecial.
	/// </summary>
	public float energy 
	{
		get
		{
			return _energy;
		}
		set
		{
			_energy = value;
			_energy = Mathf.Clamp(_energy, 0f, 1f);
			if(ActionEngine.instance.avatarMenu != null)
				ActionEngine.instance.avatarMenu.SetSpecial(1f - energy);
		}
	}
	
	[HideInInspector]
	public float damageRate;
	
	public HeroAction currentAction;
	
	public GameObject model;
	public GameObject accelerationReferences;
	
	public AudioClip[] attackSounds;
	
	[HideInInspector]
	public new Animation	animation;
	
	[HideInInspector]
	public HeroBehavior[]	behaviors;
	
	[HideInInspector]
	public Dictionary<HeroAction, HeroBehavior> _behaviors;
	
	public AttackNode[]		attacks;
	public AttackNode[]		specialAttacks;
	
	public Dictionary<Buttons, AttackNode> _attacks;
	public Dictionary<Buttons, AttackNode> _specialAttacks;
	
	[HideInInspector]
	public HeroBehavior currentBehavior;
	
	[HideInInspector]
	public Vector3 evadeDirection;
	
	/// <summary>
	/// Charge for special attacks. UpdateAction allows a special only once this reaches 1, and
	/// firing one resets it to 0. Every set is forwarded to the avatar menu's SetLife.
	/// </summary>
	private float _specialBar;
	[HideInInspector]
	public float specialBar
	{
		get
		{
			return _specialBar;
		}
		set
		{
			_specialBar = value;
			if(ActionEngine.instance != null && ActionEngine.instance.avatarMenu != null)
				ActionEngine.instance.avatarMenu.SetLife(value);
		}
	}
	
	/// <summary>
	/// Seconds an attack button has been held during an attack while the special bar is full; a
	/// special fires once this passes 0.5.
	/// </summary>
	private float specialDelay;
	
	/// <summary>
	/// Double-tap detectors for the arrow keys: two presses, each within 0.2 s of the last.
	/// </summary>
	private KeyCombo upCombo;
	private KeyCombo downCombo;
	private KeyCombo leftCombo;
	private KeyCombo rightCombo;
	
	/// <summary>
	/// Count of activations of the level-six combo finisher, incremented by HeroAttack.OnEnable and
	/// sent as an achievement stat.
	/// </summary>
	public int totalLevelSixCombo;
	
	protected virtual void Start()
	{
		base.Start();
		
		// Detaches the acceleration references object so it no longer follows the hero's
		// transform.
		accelerationReferences.transform.parent = null;
		
		animation = model.animation;
		specialDelay = 0f;
		
		level = 0;
		
		leftCombo = new KeyCombo(KeyCode.LeftArrow, 2, 0.2f);
		rightCombo = new KeyCombo(KeyCode.RightArrow, 2, 0.2f);
		upCombo = new KeyCombo(KeyCode.UpArrow, 2, 0.2f);
		downCombo = new KeyCombo(KeyCode.DownArrow, 2, 0.2f);
		
		// Every child under Behaviors must carry a HeroBehavior with a distinct action. A child
		// without the component makes the next loop throw, and Dictionary.Add throws on a repeated
		// action.
		Transform behaviorTransform = transform.Find("Behaviors");
		behaviors = new HeroBehavior[behaviorTransform.childCount];

		for(int i = 0; i < behaviorTransform.childCount; i++)
		{
			behaviors[i] = behaviorTransform.GetChild(i).GetComponent<HeroBehavior>();
		}
		
		_behaviors = new Dictionary<HeroAction, HeroBehavior>(behaviors.Length);
		for(int i = 0; i < behaviors.Length; i++)
			_behaviors.Add(behaviors[i].action, behaviors[i]);
		
		// Buttons must be unique within attacks and within specialAttacks, because Add throws on
		// duplicates. The input methods index by ATTACK_1, ATTACK_2 and FIRE_ATTACK, so each of
		// those keys must be present.
		_attacks = new Dictionary<Buttons, AttackNode>(attacks.Length);
		for(int i = 0; i < attacks.Length; i++)
			_attacks.Add(attacks[i].button, attacks[i]);
		
		_specialAttacks = new Dictionary<Buttons, AttackNode>(specialAttacks.Length);
		for(int i = 0; i < specialAttacks.Length; i++)
			_specialAttacks.Add(specialAttacks[i].button, specialAttacks[i]);
		
		// Starting in IDLE also makes currentBehavior non-null, which the attack input code relies
		// on when it disables the current behavior.
		ChangeAction(HeroAction.IDLE);
	}
	
	protected virtual void Update()
	{
		// Death is checked before the game-state gate, so the hero switches to DEAD even when the
		// state is not IN_GAME.
		if(energy <= 0 && currentAction != HeroAction.DEAD)
		{
			ChangeAction(HeroAction.DEAD);
		}
		
		if(ActionEngine.instance.gameState != GameStates.IN_GAME)
				return;
		
		UpdateAction();

		base.Update();
		
		UpdateLevel();
	}
	
	/// <summary>
	/// Sets the points shown for the next level to -1 each frame. While levels remain, it shows the
	/// current threshold (only below level 13) and raises the level by at most one per frame once
	/// the score reaches it. With scorePerLevel {100, 250} and score 300, level goes from 0 to 1 on
	/// one frame and from 1 to 2 on the next; after that the early return leaves -1 shown.
	/// </summary>
	void UpdateLevel()
	{
		GUIManager.painelCentral.pointsToNextLevel = -1;
		
		if(level >= scorePerLevel.Length)
			return;
		
		if(level < scorePerLevel.Length)
		{
			if(level < 13)
				GUIManager.painelCentral.pointsToNextLevel = scorePerLevel[level];
			else
				GUIManager.painelCentral.pointsToNextLevel = -1;
			
			if(ActionEngine.instance.scoreManager.score >= scorePerLevel[level])
			{
				// The stat carries the level being left, since it is sent before the increment.
				AchievementManager.SendStat(StatsData.ON_LEVEL_UP, level);
				level++;
				ActionEngine.instance.avatarMenu.SetLevel(level);
				GUIManager.comboUnlocked.Show(level, 9f);
			}
		}
	}
	
	/// <summary>
	/// Only IDLE, RUN and ATTACK read input here; every other action does nothing in this switch.
	/// </summary>
	void UpdateAction()
	{
		switch(currentAction)
		{
			case HeroAction.IDLE:
				AttackInputControl();
				EvadeInputControl();
				JumpControl();
			break;
			
			case HeroAction.RUN:
				AttackInputControl();
				EvadeInputControl();
				JumpControl();
			break;
			
			case HeroAction.JUMP:
				
			break;
			
			case HeroAction.HIT:
				
			break;
			
			case HeroAction.ATTACK:
			
				// During an attack, evade input is polled only in the wind-up and recovery phases,
				// not while the hit is active. The cast assumes currentBehavior is a HeroAttack
				// whenever the action is ATTACK.
				if((currentBehavior as HeroAttack).currentState == HeroAttackState.PRE_HIT 
					|| (currentBehavior as HeroAttack).currentState == HeroAttackState.POST_HIT)
				EvadeInputControl();
				
				// Specials can be reached only from inside an attack with a full bar; otherwise
				// any partial hold time is discarded.
				if(specialBar >= 1)
					SpecialAttackInput();
				else
					specialDelay = 0;
				
			break;
			
			case HeroAction.EVADE:
				
			break;
		}
	}
	
	/// <summary>
	/// GetButtonDown fires only on the press frame, and the first matching button wins.
	/// ChangeAction(ATTACK) leaves the behavior swap to this method, which disables the current
	/// behavior and enables the attack mapped to the button.
	/// </summary>
	void AttackInputControl()
	{
		if(Input.GetButtonDown("attack_1"))
		{
			ChangeAction(HeroAction.ATTACK);
			
			currentBehavior.enabled = false;
			currentBehavior = _attacks[Buttons.ATTACK_1].attack;
			currentBehavior.enabled = true;
		}
		else if(Input.GetButtonDown("attack_2"))
		{
			ChangeAction(HeroAction.ATTACK);
			
			currentBehavior.enabled = false;
			currentBehavior = _attacks[Buttons.ATTACK_2].attack;
			currentBehavior.enabled = true;
		}
		else if (Input.GetButtonDown("fire_attack"))
		{
			ChangeAction(HeroAction.ATTACK);
			
			currentBehavior.enabled = false;
			currentBehavior = _attacks[Buttons.FIRE_ATTACK].attack;
			currentBehavior.enabled = true;
		}
	}
	
	/// <summary>
	/// Holding a button adds frame time. At 60 fps the special starts after about 31 held frames,
	/// when the total passes 0.5 s, and then both the delay and the bar reset. Releasing every
	/// button clears the delay, but switching from one held button to another keeps the accumulated
	/// time.
	/// </summary>
	void SpecialAttackInput()
	{
		if(Input.GetButton("attack_1"))
		{
			specialDelay += Time.deltaTime;
			if(specialDelay > 0.5f)
			{
				ChangeAction(HeroAction.ATTACK);
			
				currentBehavior.enabled = false;
				currentBehavior = _specialAttacks[Buttons.ATTACK_1].attack;
				currentBehavior.enabled = true;
				specialDelay = 0;
				specialBar = 0;
			}
		}
		else if(Input.GetButton("attack_2"))
		{
			specialDelay += Time.deltaTime;
			if(specialDelay > 0.5f)
			{
				ChangeAction(HeroAction.ATTACK);
			
				currentBehavior.enabled = false;
				currentBehavior = _specialAttacks[Buttons.ATTACK_2].attack;
				currentBehavior.enabled = true;
				specialDelay = 0;
				specialBar = 0;
			}
		}
		else if (Input.GetButton("fire_attack"))
		{
			specialDelay += Time.deltaTime;
			if(specialDelay > 0.5f)
			{
				ChangeAction(HeroAction.ATTACK);
			
				currentBehavior.enabled = false;
				currentBehavior = _specialAttacks[Buttons.FIRE_ATTACK].attack;
				currentBehavior.enabled = true;
				specialDelay = 0;
				specialBar = 0;
			}
		}
		else
		{
			specialDelay = 0;
		}
	}
	
	/// <summary>
	/// For ATTACK, only the action is recorded and the caller swaps behaviors itself. For every
	/// other action, the mapped behavior replaces the current one, and the dictionary lookup throws
	/// if no behavior was registered for that action.
	/// </summary>
	public void ChangeAction(HeroAction p_action)
	{
		currentAction = p_action;
				
		switch(currentAction)
		{
			case HeroAction.ATTACK:
			
			break;
			
			default:
				if(currentBehavior != null)
					currentBehavior.enabled = false;
				
				currentBehavior = _behaviors[currentAction];
				currentBehavior.enabled = true;
			break;
		}
	}
	
	public void PlayAttackSound()
	{
		// Picks a clip uniformly from the array (the int overload of Random.Range excludes its
		// upper bound) and plays it at 0.7 volume.
		audio.PlayOneShot(attackSounds[Random.Range(0, attackSounds.Length)], 0.7f);
	}
	
	void JumpControl()
	{
		// The input button name is the lowercased enum name, so Buttons.JUMP reads the button
		// named "jump".
		if(Input.GetButtonDown(Buttons.JUMP.ToString().ToLower()))
		{
			ChangeAction(HeroAction.JUMP);
		}
	}
	
	/// <summary>
	/// Damage lands only in IDLE, RUN, JUMP or ATTACK; it is ignored in HIT, EVADE, DEAD and every
	/// other action. Because energy clamps at 0, an exact 0 check detects death: with energy 0.3, a
	/// hit of 0.5 leaves 0 and calls HeroDied.
	/// </summary>
	public void Damage(float p_damage)
	{
		switch(currentAction)
		{
			case HeroAction.IDLE:
			case HeroAction.RUN:
			case HeroAction.JUMP:
			case HeroAction.ATTACK:
			
					energy -= p_damage;
					ChangeAction(HeroAction.HIT);					
					
					if(energy == 0)
						ActionEngine.instance.HeroDied();
				
			break;
		}
	}
	
	public void Disable()
	{
		enabled = false;
	}
}
