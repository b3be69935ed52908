/*
 * Makes a 3D sprite react to hovering by tweening a shader float between 0 and 1 through
 * ratioTransition, but only while the game is in the IN_GAME state.
 */
using UnityEngine;
using com.aquiris.motion.tween;

public class GUI3DButton : GUI3DSprite
{
	public float transitionTime = 0.5f;
	protected Texture2D textureOver;
	private bool _enableOver;
	
	/// <summary>
	/// Reads and writes the material's _AuxValue directly, which gives ByteTween a property to
	/// animate.
	/// </summary>
	public float ratioTransition{
		set{renderer.material.SetFloat("_AuxValue", value);}
		get{return renderer.material.GetFloat("_AuxValue");}
	}
	
	public bool enableOver{
		set{_enableOver = value;}
		get{return _enableOver;}
	}
	
	public void Start()
	{
		base.Start();
		_enableOver = true;
		textureOver = (Texture2D)renderer.material.GetTexture("_AuxTex");
	}
	
	public void Update()
	{
		base.Update();
	}
	
	private void OnMouseEnter (){
		// enableOver gates only the entry tween; in game, leaving the button still tweens the
		// value back to 0.
		if (ActionEngine.instance.gameState == GameStates.IN_GAME && _enableOver)
			ByteTween.Add(this, "ratioTransition", 1.0f, transitionTime, 0f,  com.aquiris.motion.tween.transition.CubicEase.Out);
	}
	
	private void OnMouseExit (){
		if (ActionEngine.instance.gameState == GameStates.IN_GAME)
			ByteTween.Add(this, "ratioTransition", 0f, transitionTime, 0f,  com.aquiris.motion.tween.transition.CubicEase.Out);
	}
}
