/*
 * Serializable link from a button to an attack, the attack phase that accepts it, and how it
 * cancels.
 */
using UnityEngine;

[System.Serializable]
public class AttackNode 
{
	public Buttons button;
	public HeroAttackState state;
	public CancelationType type;
	public HeroAttack attack;
	
	public int availableAtLevel = -1;
	
	public bool activated;
}
