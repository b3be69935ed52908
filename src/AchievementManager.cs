using UnityEngine;

/// <summary>
/// Hands the game's stats to the hosting page, the same page object that ActionEngine tells of the
/// game end.
/// </summary>
public class AchievementManager : MonoBehaviour
{
	public static void SendStat(StatsData p_stat, int p_value)
	{
		Application.ExternalCall("AchievementUnityComm.doUnityStat", (int)p_stat, p_value);
	}
}
