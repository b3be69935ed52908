/*
 * Serializable holder for a single AttackNode reference.
 */
using System;

using UnityEngine;

[Serializable]
public class AttackBranch
{
	public AttackNode node;
}
