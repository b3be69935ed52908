/*
 * Serializable pair linking an enemy intention to a CharacterBehavior.
 */
using System;

[Serializable]
public class EnemyBehaviorAction
{
	public EnemyActions intention;
	public CharacterBehavior behavior;
}
