/*
 * Serializable rectangle of minimum and maximum X and Z world coordinates.
 */
using UnityEngine;

[System.Serializable]
public class StageLimits 
{
	public float minX;
	public float maxX;
	public float minZ;
	public float maxZ;
}
