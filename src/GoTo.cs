/*
 * Each frame it asks the path solver for a direction toward goal, flattens it onto the XZ plane,
 * slerps the facing toward it and moves forward at speed. Start scales speed once by a random
 * factor from 0.8 to 1.2.
 */
using UnityEngine;
using com.aquiris.math;

[System.Serializable]
public class GoTo : EnemyBehavior 
{
    public PathSolver pathSolver;
    public Vector3 goal;
	public float speed;

    public PathInfo pathInfo;
	
	#region monobehavior methods
	public override void Start()
	{
		base.Start();
		speed *= Random.Range(0.8f, 1.2f);
	}
	
	public override void Update()
    {
        pathInfo = pathSolver.Solve(entity.transform, goal);
        Vector3 _direction = XMath.XZPosition(pathInfo.direction);
		
        entity.transform.rotation = Quaternion.Slerp(entity.transform.rotation, Quaternion.LookRotation(_direction), 5f * Time.deltaTime);

        entity.Move(entity.transform.forward * speed);
	}
	#endregion
}
