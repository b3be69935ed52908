/// <summary>
/// Declares nine hero actions, from IDLE through DEAD, with implicit values.
/// </summary>
public enum HeroAction
{
    IDLE,
    RUN,
    JUMP,
    HIT,
    ATTACK,
    LAND,
    IN_AIR,
    EVADE,
    DEAD
}
