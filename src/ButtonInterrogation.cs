/*
 * Toggles GUIManager.painelCentral on click during IN_GAME and shows a pulsing new-level state.
 * NewLevel(true) swaps in the new-level textures and turns off enableOver. While that state lasts,
 * Update queues a 0.5s rise and a 0.5s fall of ratioOver once per second and writes the value to
 * "_AuxValue". Opening the panel calls NewLevel(false), which restores the textures saved in
 * Start.
 */
using UnityEngine;
using com.aquiris.system;
using com.aquiris.motion.tween;
using com.aquiris.motion.tween.transition;

public class ButtonInterrogation : GUI3DButton {

	private Texture2D texNormal;
	private Texture2D texOver;
	
	public Texture2D textureNewLevelNormal;
	public Texture2D textureNewLevelOver;
	
	private bool isNewLevel;
	private float ratioOver;
	private bool liberaChangeNewLevel;
	
	public static ButtonInterrogation buttonInterrogation;
	
	// Use this for initialization
	public void Start () {
		base.Start();
		
		// The starting textures are saved here so NewLevel(false) can restore them, which means
		// Start must run before NewLevel(false).
		texNormal = (Texture2D)renderer.material.GetTexture("_MainTex");
		texOver = (Texture2D)renderer.material.GetTexture("_OverTex");
		
		isNewLevel = false;
		buttonInterrogation = this;
	}
	
	void OnMouseOver () {
		
		if(ActionEngine.instance.gameState == GameStates.IN_GAME)
			if(Input.GetMouseButtonDown(0))
			{
				if(!GUIManager.painelCentral.isShowing)
				{
					GUIManager.painelCentral.Show();
					GUIManager.painelCentral.isShowing = true;
					
					NewLevel(false);
				}
				else
				{
					GUIManager.painelCentral.Hide();
					GUIManager.painelCentral.isShowing = false;
				}
			}
	}
	
	public void NewLevel(bool p_enable)
	{
		if(!p_enable)
		{
			isNewLevel = false;
			
			renderer.material.mainTexture = texNormal;
			renderer.material.SetTexture("_OverTex",texOver);
			
			// enableOver is set back to true by name after one second.
			Timer.TimedAttrib(1.0f,this,"enableOver",true);
		}
		else
		{
			isNewLevel = true;
			liberaChangeNewLevel = true;
			
			renderer.material.mainTexture = textureNewLevelNormal;
			renderer.material.SetTexture("_OverTex",textureNewLevelOver);
			
			enableOver = false;
		}
	}
	
	void Update()
	{
		if(isNewLevel)
		{
			if(liberaChangeNewLevel)
			{
				ByteTween.Add(this, "ratioOver", 1.0f, 0.5f, 0, CubicEase.Out);
				ByteTween.Add(this, "ratioOver", 0.0f, 0.5f, 0.5f, CubicEase.Out);
				
				liberaChangeNewLevel = false;
				// The two tweens together span 1s, so releasing the flag after 1s queues the next
				// pulse just as the previous one ends.
				Timer.TimedAttrib(1.0f,this,"liberaChangeNewLevel",true);
			}
			
			renderer.material.SetFloat("_AuxValue",ratioOver);
		}
	}
}
