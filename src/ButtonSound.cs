/*
 * A sound toggle: clicking it during IN_GAME switches AudioListener.volume between 0 and 1 and
 * swaps the button textures. Start mirrors whatever volume is already set.
 */
using UnityEngine;

public class ButtonSound : GUI3DButton {
	
	public Texture2D textureButtonOff;
	
	private Texture2D textureButtonOnNormal;
	private Texture2D textureButtonOnOver;
	
	private bool isSoundOn;
	
	// Use this for initialization
	public void Start () {
		base.Start();
		
		isSoundOn = true;
		// The inherited textures are kept as the on state so they can be restored after the off
		// texture has replaced them.
		textureButtonOnNormal = textureNormal;
		textureButtonOnOver = textureOver;
		
		
		// Sound starts off when the listener volume is already 0, otherwise on at volume 1.
		if(AudioListener.volume == 0)
		{
			renderer.material.SetTexture("_MainTex",textureButtonOff);
			renderer.material.SetTexture("_OverTex",textureButtonOff);
			
			AudioListener.volume = 0;
			isSoundOn = false;
		}
		else
		{
			renderer.material.SetTexture("_MainTex",textureButtonOnNormal);
			renderer.material.SetTexture("_OverTex",textureButtonOnOver);
			
			// Any nonzero starting volume is reset to exactly 1.
			AudioListener.volume = 1;
			isSoundOn = true;
		}
	}
	
	void OnMouseOver () {
		
		if(ActionEngine.instance.gameState == GameStates.IN_GAME)
			if(Input.GetMouseButtonDown(0))
			{
				if(isSoundOn)
				{
					Debug.Log("ButtonSound - Off");
					
					// The off state uses one texture for both the normal and hover slots, so
					// hovering shows no change.
					renderer.material.SetTexture("_MainTex",textureButtonOff);
					renderer.material.SetTexture("_OverTex",textureButtonOff);
					
					AudioListener.volume = 0;
					isSoundOn = false;
				}
				else
				{
					Debug.Log("ButtonSound - On");
					
					renderer.material.SetTexture("_MainTex",textureButtonOnNormal);
					renderer.material.SetTexture("_OverTex",textureButtonOnOver);
					
					AudioListener.volume = 1;
					isSoundOn = true;
				}
			}
			
	}
}
