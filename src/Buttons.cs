/// <summary>
/// Declares eight input buttons: two attacks, jump, fire attack and four directions.
/// </summary>
public enum Buttons
{
    ATTACK_1,
    ATTACK_2,
    JUMP,
    FIRE_ATTACK,
    LEFT,
    RIGHT,
    UP,
    DOWN
}
