using System;

using UnityEngine;

[Serializable]
public class AttackBranch
{
	public AttackNode node;
}

[Serializable]
public class AttackNode
{
	public Buttons button;
	public CancelationType type;
	public HeroAttackState state;
	public bool activated;
	public HeroAttack attack;
	/// <summary>
	/// Default -1.
	/// </summary>
	public int availableAtLevel = -1;
}
