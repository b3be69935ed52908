using System.Collections.Generic;
using UnityEngine;
using com.aquiris.math;

public class NavArea : MonoBehaviour {
	/**
	 * Actual world's position
	 */
	public Transform center;
	
	/**
	 * Each element refer to a NavArea that can be reached from this one by "walking"
	 */
	public List<NavArea> connections;
	
	/**
	 * X-Z distance calculated from the center to each NavArea stored in the connections List.
	 */
	[HideInInspector]
	public float[] edges;
		
	void Awake()
	{
		// Center is always this object's own transform, so any inspector value is replaced.
		center = transform;
	}

	void Start() 
	{
		// edges stay parallel to connections: edges[i] is the XZ distance to connections[i];
		// connections added after Start get no edge.
		edges = new float[connections.Count];
		
		for(int i=0; i<connections.Count; i++) {
			// Requires every connection's Awake to have run, which Unity does before any Start.
			edges[i] = XMath.XZDistance(connections[i].center.position, center.position);
		}
	}

	private void OnDrawGizmos()
	{
		for(int i=0; i<connections.Count;i++) {
			if(connections[i] != null)
				Debug.DrawLine(transform.position, connections[i].transform.position, Color.green);
		}
	}
}
