/*
 * Counts hits in a combo. Each Hit restarts a one-second window, and when the window lapses Update
 * reports any combo, zeroes the count and clears the hits display.
 */
using UnityEngine;

public class ComboManager : MonoBehaviour{

	[HideInInspector]
	public int count;
	
	private float timer;
	
	public void Update(){
		if (timer >= 1.0f) {
			if (count > 0)
				AchievementManager.SendStat(StatsData.ON_COMBO_END,count);
			
			count = 0;
			ActionEngine.instance.hits.SetPoints(count);
			ActionEngine.instance.hits.ClearPoints();
			
			timer = 0;
		}
		timer+=Time.deltaTime;
	}
	
	public void Hit(){
		count ++;
		timer = 0;
		ActionEngine.instance.hits.SetPoints(count);
	}
	
	public void StopCombo(){
		count = 0;
	}
}
