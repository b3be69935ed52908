/*
 * A banner with a title above one of 13 numbered combo images, laid out inside a 900x500
 * container. Show picks the image, fades the banner in over 0.4s and schedules Hide after
 * p_timeToShow. Hide fades it to -0.1 rather than 0, so Draw skips it entirely once it has faded
 * out.
 */
using UnityEngine;
using com.aquiris.gui;
using com.aquiris.gui.events;
using com.aquiris.system;
using com.aquiris.manager;
using com.aquiris.motion.tween;
using com.aquiris.motion.tween.transition;

public class ComboUnlocked : GUIContainer {
	
	private Texture2D[] _levels;
	
	private GUISprite _title;
	private GUISprite _currentLevel;
	
	public ComboUnlocked() : base() 
	{
		_levels = new Texture2D[13];
		
		for(int i = 0; i < _levels.Length; i++)
		{
			int levelNumber = i + 1;
			// Levels below 10 get a leading zero: level 3 loads "combo03" and level 12 loads
			// "combo12".
			string texName = "combo" + (levelNumber >= 10 ? "" : "0") + levelNumber;
			_levels[i] = GUIManager.GetTexture(texName);
		}
		
		_title = new GUISprite(GUIManager.GetTexture("combo_unlocked"));
		AddChild(_title);
		
		_currentLevel = new GUISprite(_levels[0]);
		AddChild(_currentLevel);
		
		size = new Vector2(900,500);
		// Both sprites are centred horizontally, with the title stacked directly above the level
		// image, whose bottom sits at y 480.
		_title.position = new Vector2((900 - _title.width) * 0.5f, 480 - _title.height - _currentLevel.height);
		_currentLevel.position = new Vector2((900 - _currentLevel.width) * 0.5f, 480 - _currentLevel.height);
		
		mouseEnabled = false;
		_title.mouseEnabled = false;
		_currentLevel.mouseEnabled = false;
		
		alpha = -0.1f;
	}
	
	public void Show(int p_level, float p_timeToShow)
	{
		// Valid levels are 1..13. Anything else is ignored without showing the banner.
		if(p_level < 1 || p_level > _levels.Length)
			return;
		
		_currentLevel.texture = _levels[p_level - 1];
		
		// Levels 1 to 5 are shifted 19 units left, and all levels sit 10 units higher than the
		// constructor's layout.
		if(p_level - 1 < 5)
		{
			_currentLevel.position = new Vector2((900 - _currentLevel.width) * 0.5f - 19, 470 - _currentLevel.height);
		}
		else
		{
			_currentLevel.position = new Vector2((900 - _currentLevel.width) * 0.5f, 470 - _currentLevel.height);
		}
		
		ByteTween.Add(this, "alpha", 1.0f, 0.4f, 0.0f, LinearEase.Ease);
		
		// Hide is scheduled from the moment of the call, not from the end of the fade.
		Timer.TimedFunction(p_timeToShow, new EmptyHandler(Hide));
	}
	
	public void Hide()
	{
		ByteTween.Add(this, "alpha", -0.1f, 0.4f, 0.0f, LinearEase.Ease);
	}
	
	protected override void Draw ()
	{
		// While alpha is below zero nothing is drawn, including the children.
		if(alpha < 0)
			return;
		
		base.Draw();
	}
	
}
