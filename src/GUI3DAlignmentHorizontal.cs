/*
 * Declares three horizontal alignments for 3D GUI: LEFT, MIDDLE and RIGHT.
 */
using UnityEngine;

public enum GUI3DAlignmentHorizontal
{
    LEFT,
    MIDDLE,
    RIGHT
}
