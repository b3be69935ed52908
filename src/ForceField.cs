/*
 * Shared base for force fields. Initialize caches each structure body's IAtractable component, and
 * a subclass calls ApplyForce once per structure with an influence value. ApplyForce keeps the
 * inside list current, firing ForceFieldEnter or ForceFieldExit when membership changes, then
 * pushes every IAtractable while influence is positive. Initialize must run before ApplyForce,
 * since it sets transform, inside and the cached arrays.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class AtractableNode
{
	public Transform trigger;
	public GameObject[] bodies;
	
	public IAtractable[] iAtractables;
}

public abstract class ForceField 
{
	public float smooth;
	public bool cut;
	
	public Vector3 influenceDirection; 
	public Vector3 influenceRotation;
	
	public Vector3 position
	{
		get
		{
			return transform.position;
		}
		
		set
		{
			transform.position = value;
		}
	}
	
	public AtractableNode[] structures;
	
	[HideInInspector]
	public List<AtractableNode> inside;
	
	[HideInInspector]
	public GameObject gameObject;
	
	[HideInInspector]
	public Transform transform;

	public void	 Initialize(GameObject p_object)
	{
		gameObject = p_object;
		transform = gameObject.transform;
		
		inside = new List<AtractableNode>(100);
		
		//For optimizing purposes
		for(int i = 0; i < structures.Length; i ++)
		{
			structures[i].iAtractables = new IAtractable[structures[i].bodies.Length];
			for(int j = 0; j < structures[i].bodies.Length; j ++)
			{
				// A body without an IAtractable component leaves a null entry here.
				structures[i].iAtractables[j] = (IAtractable)structures[i].bodies[j].GetComponent(typeof(IAtractable));
			}
		}
	}
	
	public void ApplyForce(AtractableNode p_structure, float p_influence)
	{
		// Membership is updated first, so on entry ForceFieldEnter runs before the first
		// BeInfluenced of that frame.
		UpdateInsideList(p_structure, p_influence);
		
		if(p_influence > 0)
		{
			for(int i = 0; i < p_structure.iAtractables.Length; i ++)
			{
				// The direction is turned into world space by the field's transform; the rotation
				// vector is passed unchanged.
				p_structure.iAtractables[i].BeInfluenced(p_influence, transform.TransformDirection(influenceDirection), influenceRotation);
			}
		}
	}

	public void UpdateInsideList(AtractableNode p_structure, float p_influence)
	{
		if(p_influence > 0)
		{
			// Contains keeps entries unique, so Entered fires once per stay; an influence of 0 or
			// less counts as outside.
			if(!inside.Contains(p_structure))
			{
				inside.Add(p_structure);
				Entered(p_structure);
			}
		}
		else if(inside.Contains(p_structure))
		{
			inside.Remove(p_structure);
			Exit(p_structure);
		}
	}
	
	//Enters and Exits
	public void	Entered(AtractableNode p_structure)
	{
		for(int i = 0; i < p_structure.iAtractables.Length; i ++)
		{
			p_structure.iAtractables[i].ForceFieldEnter(this);
		}
	}
	
	public void Exit(AtractableNode p_structure)
	{
		for(int i = 0; i < p_structure.iAtractables.Length; i ++)
		{
			p_structure.iAtractables[i].ForceFieldExit(this);
		}
	}
}
