/*
 * Collects the NavArea component of each direct child into nodes at Start, in child order.
 */
using UnityEngine;

/**
 * Holds hierarchical children of type NavArea
 */
public class NavGraph : MonoBehaviour {
	
	[HideInInspector]
	public NavArea[] nodes;

	void Start () {	
		nodes = new NavArea[transform.childCount];
		
		for(int i=0; i<transform.childCount;i++) {
			nodes[i] = transform.GetChild(i).GetComponent<NavArea>();
		}
	}
}
