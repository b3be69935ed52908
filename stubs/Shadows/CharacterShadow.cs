// Plain stand-in for CharacterShadow, the shadow renderer whose camera events
// src/CharacterShadowHelper.cs forwards: it renders nothing and counts the events it gets.
using UnityEngine;

public class CharacterShadow : MonoBehaviour
{
	public int preCulls;
	public int postRenders;

	public void OnPreCull()
	{
		preCulls++;
	}

	public void OnPostRender()
	{
		postRenders++;
	}
}
