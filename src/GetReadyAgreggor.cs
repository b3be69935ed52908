/*
 * Two text sprites slide in from opposite sides toward the screen centre, hold there, then fade
 * and slide out. Initialize places them hidden and off-centre. Show queues all the tweens at once:
 * a 0.6s fade and slide in with overshoot, then, starting after a 4s delay, a 0.6s fade and slide
 * out. Positions use Screen size at the moment each method runs.
 */
using UnityEngine;
using com.aquiris.gui;
using com.aquiris.gui.events;
using com.aquiris.motion.tween;
using com.aquiris.motion.tween.transition;

public class GetReadyAgreggor : GUIContainer {

	private GUISprite _textGetReady;
	private GUISprite _textDefeatAgreggor;
	
	public GetReadyAgreggor() : base() {
		
		_textGetReady = new GUISprite(GUIManager.GetTexture("text_get_ready"));
		AddChild(_textGetReady);
		
		_textDefeatAgreggor = new GUISprite(GUIManager.GetTexture("text_defeat_agreggor"));
		AddChild(_textDefeatAgreggor);
		
		Initialize();
	}
	
	void Initialize()
	{
		_textGetReady.alpha = -0.1f;
		_textGetReady.relativePivotX = 0.5f;
		// "Get ready" starts to the left and 28 units above the middle. The other text starts to
		// the right and 28 units below.
		_textGetReady.position = new Vector2(-_textGetReady.width * 0.5f + 100, Screen.height * 0.5f - 28);
		
		_textDefeatAgreggor.alpha = -0.1f;
		_textDefeatAgreggor.relativePivotX = 0.5f;
		_textDefeatAgreggor.position = new Vector2(Screen.width + _textDefeatAgreggor.width * 0.5f - 100, Screen.height * 0.5f + 28);
	}
	
	public void Show()
	{
		ByteTween.Add(_textGetReady, "alpha", 1.0f, 0.6f, 0, CubicEase.Out);
		ByteTween.Add(_textDefeatAgreggor, "alpha", 1.0f, 0.6f, 0, CubicEase.Out);
		
		ByteTween.Add(_textGetReady, "x", Screen.width * 0.5f, 0.6f, 0, CubicEase.OutBack);
		ByteTween.Add(_textDefeatAgreggor, "x", Screen.width * 0.5f, 0.6f, 0, CubicEase.OutBack);
		
		
		// The 4.0 delay starts these about 3.4s after the entry tweens end.
		ByteTween.Add(_textGetReady, "alpha", -0.1f, 0.6f, 4.0f, CubicEase.Out);
		ByteTween.Add(_textDefeatAgreggor, "alpha", -0.1f, 0.6f, 4.0f, CubicEase.Out);
		
		// Each text leaves on the side opposite the one it entered from, so the two cross on the
		// way out.
		ByteTween.Add(_textGetReady, "x", Screen.width + _textDefeatAgreggor.width * 0.5f, 0.6f, 4.0f, CubicEase.In);
		ByteTween.Add(_textDefeatAgreggor, "x", -_textGetReady.width * 0.5f, 0.6f, 4.0f, CubicEase.In);
	}
}
