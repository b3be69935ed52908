/*
 * Declares five enemy types: four numbered robots and AGREGOR.
 */
using UnityEngine;

public enum EnemyType
{
    ROBOT_1,
    ROBOT_2,
    ROBOT_3,
    ROBOT_4,
    AGREGOR
}
