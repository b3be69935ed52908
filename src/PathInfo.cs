using UnityEngine;

/// <summary>
/// All path information from obstacles.
/// </summary>
public struct PathInfo
{
    /// <summary>
    /// The blocked directions.
    /// </summary>
    public bool[] blockedDirections;
    /// <summary>
    /// Obstacles found while sensing the path.
    /// </summary>
    public Transform[] obstacles;
    
    /// <summary>
    /// The agent direction.
    /// </summary>
    public Vector3 direction;
}
