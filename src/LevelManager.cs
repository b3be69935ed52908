using UnityEngine;
using System.Collections.Generic;
using com.aquiris.motion.tween;

/*
 * This class manages the level list,
 * and controls the current level and enemies
 */
public class LevelManager : MonoBehaviour{
	
	public static LevelManager instance;	
	
	public Level[] levels;
	public int			currentLevel;
	public EnemySpawnPoint[] spawnPoints;
	public Dictionary<EnemyType, int>	currentEnemies;
	public int totalKilledEnemies;
	public int fireBallTotalKilledEnemies;
	
	public void Awake(){
		instance = this;
		// Starts disabled so Update does not run before Enable has created currentEnemies and
		// started a level.
		enabled = false;
		totalKilledEnemies = 0;
		fireBallTotalKilledEnemies = 0;
	}
	
	private void Start () {
		totalKilledEnemies = 0;
		fireBallTotalKilledEnemies = 0;
	}
	
	/*
	 *	Handle the current level and update all
	 *	related to the current level
	 */
	public void Update () {
		// Advancing happens only when enemiesToKill reaches zero; on the last level the counter
		// can go negative and nothing further changes.
		if (levels[currentLevel].enemiesToKill <= 0){
			if (currentLevel < levels.Length-1){
				// Destroy removes only the Level component, not its GameObject, which stops its
				// Update from spawning.
				Destroy(levels[currentLevel]);
				currentLevel++;
				levels[currentLevel].Enable();
			}		
		}
	}
	
	/*
	 *	Enable the level and controll
	 */
	public void Enable(){
		// The dictionary is built once and reused, so a later Enable keeps earlier counts.
		if (currentEnemies == null) currentEnemies = new Dictionary<EnemyType, int>();
		levels[currentLevel].Enable();
		enabled = true;
	}
	
	/*
	 *	Disable this
	 */
	public void Disable(){
		levels[currentLevel].Disable();
		enabled = false;
	}
	
	/*
	 *	Call this when an enemty is killed
	 */
	public void EnemyHasDied(EnemyType p_type){
		levels[currentLevel].EnemyHasDied(p_type);
		// Sent after Level.EnemyHasDied so the stat carries the total including this kill.
		AchievementManager.SendStat(StatsData.ON_ENEMY_DEFEATED,totalKilledEnemies);
	}
}
