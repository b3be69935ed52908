/// <summary>
/// Declares three attack phases: PRE_HIT, POST_HIT and HIT, in that order.
/// </summary>
public enum HeroAttackState
{
    PRE_HIT,
    POST_HIT,
    HIT
}
