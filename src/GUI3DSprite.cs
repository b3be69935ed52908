/*
 * Extends GUI3DElement by caching the material's main texture at start.
 */
using UnityEngine;

public class GUI3DSprite : GUI3DElement {

	protected Texture2D textureNormal;
	
	public void Start()
	{
		base.Start();
		textureNormal = (Texture2D)renderer.material.GetTexture("_MainTex");
	}
	
	public void Update()
	{
		base.Update();
	}
	
}
