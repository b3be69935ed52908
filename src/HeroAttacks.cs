/// <summary>
/// Declares five hero attacks: two punches, two fire attacks and FLAME_TOWER.
/// </summary>
public enum HeroAttacks
{
    LIGHT_PUNCH,
    HEAVY_PUNCH,
    LIGHT_FIRE,
    HEAVY_FIRE,
    FLAME_TOWER
}
