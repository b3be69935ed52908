/// <summary>
/// Declares stat events with explicit codes, 200 through 205, plus ON_AGGREGOR_DEFEATED at 100.
/// </summary>
public enum StatsData
{
    ON_LEVEL_UP = 200,
    ON_COMBO_END = 201,
    ON_ENEMY_DEFEATED = 202,
    ON_ENENY_DEFEATED_FIREBALL = 203,
    ON_LEVEL6_COMBO_END = 204,
    ON_GAME_OVER = 205,
    ON_AGGREGOR_DEFEATED = 100
}
