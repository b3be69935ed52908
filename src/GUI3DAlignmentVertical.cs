/*
 * Declares three vertical alignments for 3D GUI: TOP, MIDDLE and BOTTOM.
 */
using UnityEngine;

public enum GUI3DAlignmentVertical 
{
    TOP,
    MIDDLE,
    BOTTOM
}
