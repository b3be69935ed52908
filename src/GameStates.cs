/*
 * Declares three game states in order: INTRO, IN_GAME and END.
 */
using UnityEngine;

public enum GameStates
{
    INTRO,
    IN_GAME,
    END
}
