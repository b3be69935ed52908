/*
 * Implements a box-shaped force field. Each Update tests every structure's trigger point against a
 * box of size dimensions around the field's transform and passes the resulting influence to
 * ApplyForce, which handles entering, leaving and pushing. Start must run first, since it calls
 * Initialize.
 */
using System;
using UnityEngine;

using com.aquiris.math;

[Serializable]
public class CubeField : ForceField
{
	public Vector3 dimensions;
	public bool variableInfluence;
	public bool linearInfluence;

	public void Start(GameObject p_object)
	{
		Initialize(p_object);
	}

	public void Update()
	{
		float influence;
		AtractableNode structure;

		for(int i = 0; i < structures.Length; i ++)
		{
			structure = structures[i];
			influence = CalculateInfluence(structure.trigger.position);

			ApplyForce(structure, influence);
		}
	}

	public float CalculateInfluence(Vector3 p_position)
	{
		float result = 0;

		if(Inside(p_position))
		{
			if(variableInfluence)
			{
				Debug.Log("Variable Influence not implemented yet: " + GetType().ToString());
			}
			else
			{
				if(linearInfluence)
				{
					p_position.y = this.position.y;
					// The point is flattened to the field's height, then the PointLineDistance
					// result is divided by half the z size: with dimensions.z 4, a result of 1
					// gives 1 - 1/2 = 0.5.
					result = 1f - XMath.PointLineDistance(p_position, this.position, transform.right) / (dimensions.z * 0.5f);
				}
				else
				{
					result = 1;
				}
			}
		}

		return result;
	}

	public bool Inside(Vector3 p_position)
	{
		// Local coordinates include the transform's scale, and dimensions are full edge lengths,
		// so each axis is compared against half of them.
		Vector3 localPosition = transform.InverseTransformPoint(p_position);
		
		float abs_x = Mathf.Abs(localPosition.x);
		float abs_y = Mathf.Abs(localPosition.y);
		float abs_z = Mathf.Abs(localPosition.z);
		
		return (abs_x <= dimensions.x * 0.5f && abs_y <= dimensions.y * 0.5f && abs_z <= dimensions.z * 0.5f);
	}

	public void DrawGizmo()
	{
		// Draws in the field's local space; the matrix is reset at the end so later gizmos are
		// unaffected.
		Gizmos.matrix = transform.localToWorldMatrix;
		Gizmos.color = Color.cyan;
		Gizmos.DrawWireCube(Vector3.zero, dimensions);
		Gizmos.color = Color.green;
		if(linearInfluence)
		{
			Vector3 left = -Vector3.right * (dimensions.x * 0.5f), right = Vector3.right * (dimensions.x * 0.5f);
			right.y = left.y = -dimensions.y * 0.5f;
			Vector3 a = left, b = right;
			a.y = b.y = dimensions.y * 0.5f;
			Gizmos.DrawLine(left, right);
			Gizmos.DrawLine(b, a);
			Gizmos.DrawLine(left, a);
			Gizmos.DrawLine(right, b);
		}
		Gizmos.matrix = Matrix4x4.identity;
	}
}
