using System;
using System.Collections.Generic;
using UnityEngine;
using com.aquiris.math;

/**
 * Tool for NPC to find a way to a specified destination
 */
public class PathFinding {
	/**
	 * Map unexplored destinations.
	 */
	private List<NavArea> openList;
	
	/**
	 * Holds already explored destinations
	 */
	private List<NavArea> closedList;
	
	/** 
	 * The cost of going from start to the current cell
	 */ 
	private Dictionary<NavArea,float> gScore;
	
	/** 
	 * The cost of going from the current cell to the destination
	 */
	private Dictionary<NavArea,float> hScore;
	
	/** 
	 * Estimation of the cost of the distance from the start to the end by going through the current cell
	 * 
	 * f = g + h
	 */
	private Dictionary<NavArea,float> fScore;
	
	/** 
	 * The parent of the current search was running.
	 */
	private Dictionary<NavArea,NavArea> parents;	
		
	/**
	 * Returns a linked chain between the start node and the end one, if there is one.
	 * 
	 * @param p_start
	 * Map's node where the linked chain should start.
	 * 
	 * @param p_end
	 * Map's node where the linked chain should end.
	 * 
	 * @returns
	 *A linked chain from end back to start or null if none was found
	 */
	public List<NavArea> Find(NavArea p_start, NavArea p_end) {		
		// Without both a start and an end area there is no path, and callers get null.
		if(p_start == null || p_end == null) {
			return null;
		}

		// Fresh lists each call, so one PathFinding can serve repeated searches without leftover
		// state.
		closedList = new List<NavArea>();
		openList = new List<NavArea>();
		gScore = new Dictionary<NavArea, float>();
		fScore = new Dictionary<NavArea, float>();
		hScore = new Dictionary<NavArea, float>();
		parents = new Dictionary<NavArea, NavArea>();	
		
		openList.Add(p_start);

		gScore[p_start] = 0;
		hScore[p_start] = XMath.XZDistance(p_start.center.position, p_end.center.position);
		fScore[p_start] = gScore[p_start]+hScore[p_start];
		
		while(openList.Count > 0) {
	
			// Linear scan for the lowest f score; strict less-than keeps the first of equal
			// scores.
			NavArea currentNode = p_start;
			float minF = float.PositiveInfinity;

			for(int i=0; i<openList.Count; i++) {
				if(fScore[openList[i]] < minF ) {
					currentNode = openList[i];
					minF = fScore[openList[i]];
			    }
			}
			
			if(currentNode == p_end) {
				// The returned list runs from the end area back to the start.
				return ReconstructPath(p_end);
			}
			
			openList.Remove(currentNode);
			closedList.Add(currentNode);
			
			for(int i=0; i<currentNode.connections.Count; i++) {
				NavArea neighbor = currentNode.connections[i];
				
				// Closed areas are never reopened, even if a cheaper route to them appears later.
				if(closedList.Contains(neighbor)) {
					continue;
				}
				
				// The step cost added here is the edge length from the current area to the neighbor.
				float tempG = gScore[currentNode] + XMath.XZDistance(currentNode.center.position, neighbor.center.position);
				
				bool shouldMark = false;
				
				// A neighbor enters the open list on first sight and is re-parented only when the
				// new cost is lower.
				if(!openList.Contains(neighbor)) {
					openList.Add(neighbor);
					shouldMark = true;
				}
				else if(tempG < gScore[neighbor]) {
					shouldMark = true;
				}
				else {
					shouldMark = false;
				}
			
				if(shouldMark) {
					parents[neighbor] = currentNode;
					gScore[neighbor] = tempG;
					hScore[neighbor] = XMath.XZDistance(p_end.center.position, neighbor.center.position);
					fScore[neighbor] = gScore[neighbor] + hScore[neighbor];
				}
			}
		}
		
		// Reached when every reachable area was explored without meeting the end.
		return null;
	}
		
	/**
	 * Reconstructs a linked chain from the given node back to the start
	 * 
	 * @pram p_end
	 * Map's node where the linked chain should end.
	 * 
	 * @returns
	 * A map's linked chain from the given node back to the start.
	 */
	private List<NavArea> ReconstructPath(NavArea p_end) {
		List<NavArea> path = new List<NavArea> ();
	
		NavArea currentNode = p_end;
		
		while(true) {
			path.Add(currentNode);
			
			// The start area has no parent, which ends the walk.
			if(parents.ContainsKey(currentNode))
				currentNode = parents[currentNode];
			else 
				break;
		}
		
		return path;
	}
}
