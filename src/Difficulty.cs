/*
 * Declares four difficulty levels, in order from EASY to IMPOSSIBLE.
 */
using UnityEngine;

public enum Difficulty
{
    EASY,
    MEDIUM,
    HARD,
    IMPOSSIBLE
}
