/*
 * Declares a [Serializable] enum with two members: WalkCycle and Grounded.
 */
using System;

[Serializable]
public enum MotionType
{
    WalkCycle,
    Grounded
}
