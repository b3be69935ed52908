/*
 * Instantiates enemy prefabs at its own transform and then marks itself busy for spawnRate
 * seconds, so callers that check spawning skip it until the cooldown ends.
 */
using UnityEngine;

public class EnemySpawnPoint : MonoBehaviour{

	public Difficulty difficulty;
	public bool spawning;
	public GameObject[] prefabs;
	public float spawnRate;
	private float spawnTimer;
	
	/*
	 *	Spawn an enemy
	 */
	public BasicEnemy Spawn(EnemyType p_type){
		spawning = true;
		// The numeric value of p_type indexes prefabs, so their order must match EnemyType.
		return (Instantiate(prefabs[(int)p_type],transform.position, transform.rotation) as GameObject).GetComponent<BasicEnemy>();
	}
	
	private void Update(){
		if (spawning) spawnTimer += Time.deltaTime;
		if (spawnTimer >= spawnRate){
			spawning = false;
			spawnTimer = 0;
		}
	}
	
}
