/*
 * Keeps a BasePlayer on a path through the children of nodesFather, taken in child order. Start
 * builds a CatmullRom spline from their positions. Move turns a signed side input into a world
 * direction along the path and passes it to BasePlayer.Move scaled by that input. The direction is
 * either the spline tangent at the projected point or the line to the nearest segment's end or
 * start.
 */
using System;
using UnityEngine;
using com.aquiris.math.spline;

[Serializable]
public class PathPlayer : BasePlayer
{
	#region Public Variables
	#region Path Settings
	public Transform nodesFather;
	public PathType pathType;
	#endregion
	#endregion

	#region Private Variables
	#region Path Setttings
	public CatmullRom<Vector3> path;
	public SplinePoint<Vector3> projectedPoint;
	private SplineSegment<Vector3> segment;
	#endregion
	#endregion

	#region Core Methods

	#region Start Method
	public virtual void  Start()
	{
		base.Start();

		path = new CatmullRom<Vector3>(nodesFather.childCount);
		for(int i = 0; i < nodesFather.childCount; i ++)
		{
			path.Add(nodesFather.GetChild(i).position);
		}
	}
	#endregion

	#region Update Method
	public virtual void  Update()
	{
		base.Update();
	}
	#endregion

	#region Movement Methods
	public void	Move(float p_side)
	{
		Vector3 movement = Vector3.zero;

		switch(pathType)
		{
		case PathType.CATMULL_ROM:
			movement = CatmullMovement();
			break;
		case PathType.LINEAR:
			movement = LinearMovement(p_side);
			break;
		}
	
		base.Move(movement * p_side);
	}
	
	private Vector3	CatmullMovement()
	{
		projectedPoint = path.Project(transform.position);
		// In Move, the sign of p_side picks the travel direction along this tangent and its size
		// scales the speed.
		return projectedPoint.derivative.normalized;
	}
	
	private Vector3	LinearMovement(float p_side)
	{
		segment = path.NearestSegment(transform.position); 
		if(p_side > 0)
		{
			return (segment.end - transform.position).normalized;
		}else if(p_side < 0)
		{
			// Points away from the start; the negative p_side in Move flips it again, so the
			// player heads toward the segment start.
			return -(segment.start - transform.position).normalized;	
		}else{
			// Zero input gives no movement.
			return Vector3.zero;
		}
	}
	#endregion

	#region Path Methods
	public void	DrawPath()
	{
		if(pathType == PathType.CATMULL_ROM)
		{
			// Rebuilt on every draw so the gizmo follows nodes moved in the editor; this also
			// replaces the path that Move uses.
			path = new CatmullRom<Vector3>(nodesFather.childCount);
			for(int i = 0; i < nodesFather.childCount; i ++)
			{
				path.Add(nodesFather.GetChild(i).position);
			}
		
			float density = 300;
			// Samples at i/300 and (i+1)/300 are joined by a line, with a small sphere marking
			// each first sample.
			for(float i = 0; i <= density; i ++)
			{
				float from = i / density;
				float to = (i + 1) / density;
				
				SplinePoint<Vector3> a = path.Sample(from);
				SplinePoint<Vector3> b = path.Sample(to);
				
				Gizmos.color = Color.green;
				Gizmos.DrawLine(a.point, b.point);
				Gizmos.color = Color.red;
				Gizmos.DrawWireSphere(a.point, 0.03f);
			}
		
		}else{
			// Linear paths are drawn as straight lines between neighbouring nodes.
			for(int i = nodesFather.childCount - 1; i > 0; i --)
			{
				Gizmos.color = Color.green;
				Gizmos.DrawLine(nodesFather.GetChild(i).position, nodesFather.GetChild(i-1).position);
			}
		}
	}
	#endregion

	#endregion
}
