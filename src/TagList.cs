/*
 * Holds object tag names as string constants for tag comparisons.
 */
using UnityEngine;

	public class TagList{
		public const string OBSTACLE = "obstacle";
		public const string ENEMY_HIT = "EnemyHit";
		public const string PLAYER = "Player";
		public const string ENEMY = "Enemy";
	}
