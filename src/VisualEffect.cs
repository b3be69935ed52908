/*
 * Per-attack effect spawn: frame, prefab, local offset, once-only flag and parenting.
 */
using UnityEngine;

[System.Serializable]
public class VisualEffect 
{
	public int frame;
	public GameObject effect;
	public Vector3 offSet;
	public bool done;
	public bool child;
}
