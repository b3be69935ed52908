/// <summary>
/// Declares nine enemy actions, from CHASE through GO_OUT, with implicit values.
/// </summary>
public enum EnemyActions
{
    CHASE,
    ATTACK,
    WAIT,
    WANDER,
    HIT,
    DEAD,
    SURROUND,
    ARRIVE,
    GO_OUT
}
