/*
 * Defines a wave as a list of enemy types with target counts, plus a kill quota. While enabled,
 * Update keeps each type topped up through LevelManager's shared counters and random spawn points.
 * EnemyHasDied lowers the counters and the quota, then updates the score, the score display and
 * the hero's special bar. Enable must run before Update so that every type has a counter entry.
 */
using UnityEngine;
using System;
using com.aquiris.motion.tween;

[Serializable]
public class EnemiesToSpawn{
	public EnemyType type;
	public int number;
}


/*
 * This represents a level and all enemies within it
 */
public class Level : MonoBehaviour{

	public EnemiesToSpawn[] enemiesToSpawn;
	public int enemiesToKill;
	
	void Awake () {
		// Starts disabled so that Update spawns nothing until Enable has registered the counters.
		enabled = false;
	}
	/*
	 *  Control the spawn of the enemies acording the parameters and wave
	 */
	private void Update(){
				
		for (int i = 0; i < enemiesToSpawn.Length; ++i)
		{
			// When number is positive, the second test is already covered by the first; it still
			// spawns a type whose number is zero or below whenever none of that type are alive.
			if (LevelManager.instance.currentEnemies[enemiesToSpawn[i].type] < enemiesToSpawn[i].number || LevelManager.instance.currentEnemies[enemiesToSpawn[i].type] == 0)
			{
				int spawnPointCount = LevelManager.instance.spawnPoints.Length;
				int spawnIndex = UnityEngine.Random.Range(0, spawnPointCount);
				
				// A busy spawn point skips this type for the current frame instead of trying
				// another point, so refilling can take several frames.
				if (!LevelManager.instance.spawnPoints[spawnIndex].spawning)
				{
					LevelManager.instance.spawnPoints[spawnIndex].Spawn(enemiesToSpawn[i].type);
					
					LevelManager.instance.currentEnemies[enemiesToSpawn[i].type]++;
				}
			}
		}
	}
	
	/*
	 *	Enable this Level and all enemies inside
	 */
	public void Enable(){
		for (int i = 0 ; i < enemiesToSpawn.Length; i++){
			if (!LevelManager.instance.currentEnemies.ContainsKey(enemiesToSpawn[i].type))
				LevelManager.instance.currentEnemies.Add(enemiesToSpawn[i].type, 0);
		}
		enabled = true;
	}
	
	/*
	 *	Disable this Level
	 */
	public void Disable(){
		enabled = false;
	}
	
	/*
	 *	Call this when an enemty is killed
	 */
	public void EnemyHasDied(EnemyType p_type){
		// The quota can go below zero; LevelManager advances the level once it is at or below
		// zero.
		enemiesToKill--;
		if (LevelManager.instance.currentEnemies.ContainsKey(p_type))
			LevelManager.instance.currentEnemies[p_type]--;
		LevelManager.instance.totalKilledEnemies++;
		
		// An AGREGOR kill always scores 20. Any other kill scores the combo count while a combo is
		// running and 1 otherwise; for example, a combo count of 4 adds 4.
		if (ActionEngine.instance.comboManager.count > 0){
			if (p_type == EnemyType.AGREGOR)
				ActionEngine.instance.scoreManager.IncreaseScore(20);	
			else
				ActionEngine.instance.scoreManager.IncreaseScore(ActionEngine.instance.comboManager.count);
		}else{
			if (p_type == EnemyType.AGREGOR){
				ActionEngine.instance.scoreManager.IncreaseScore(20);
			}else{
				ActionEngine.instance.scoreManager.IncreaseScore(1);
			}
		}
		
		ActionEngine.instance.pointsMenu.SetPoints(ActionEngine.instance.scoreManager.score);
		// Each kill adds 0.05 to specialBar, clamped to the range 0 to 1, so 20 kills fill it from
		// empty.
		ActionEngine.instance.environment.hero.specialBar = Mathf.Clamp(ActionEngine.instance.environment.hero.specialBar+.05f,0,1);
	}
}
