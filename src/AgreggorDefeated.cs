/*
 * Builds a two-line centred text banner that animates in and then fades back out on its own once
 * shown. The constructor creates both sprites from textures looked up through GUIManager, adds
 * them as children and sets their hidden start state. Show queues every tween at once and uses
 * delays to order them.
 */
using UnityEngine;
using com.aquiris.gui;
using com.aquiris.motion.tween;
using com.aquiris.events;

public class AgreggorDefeated : GUIContainer {
	
	private GUISprite _textAgreggorDefeated;
	private GUISprite _textComeBack;
	
	public AgreggorDefeated()
	{
		_textAgreggorDefeated = new GUISprite(GUIManager.GetTexture("text_aggregor_was_defeated"));
		AddChild(_textAgreggorDefeated);
		
		_textComeBack = new GUISprite(GUIManager.GetTexture("text_but_he_will_come_back"));
		AddChild(_textComeBack);
		
		Initialize();
	}
	
	private void Initialize(){
		// Alpha starts just below zero, the same value the closing tweens return to.
		_textAgreggorDefeated.alpha = -0.1f;
		_textAgreggorDefeated.relativePivotX = 0.5f;
		_textAgreggorDefeated.position = new Vector2(Screen.width*0.5f, Screen.height*0.5f - 22);
		// The first line grows from zero on both axes, while the second starts at X scale 1 and
		// only stretches vertically.
		_textAgreggorDefeated.scale = new Vector2(0,0);
		
		_textComeBack.alpha = -0.1f;
		_textComeBack.relativePivotX = 0.5f;
		_textComeBack.position = new Vector2(Screen.width*0.5f, Screen.height*0.5f + 16);
		_textComeBack.scale = new Vector2(1,0);
	}
	
	public void Show(){
		ByteTween.Add(_textAgreggorDefeated,"alpha",1.0f,0.4f,0f,com.aquiris.motion.tween.transition.CubicEase.Out);
		ByteTween.Add(_textComeBack,"alpha",1.0f,0.6f,1.4f,com.aquiris.motion.tween.transition.CubicEase.Out);
		ByteTween.Add(_textAgreggorDefeated,"scale",new Vector2(1,1),0.7f,0f,com.aquiris.motion.tween.transition.CubicEase.Out);
		ByteTween.Add(_textComeBack,"scale",new Vector2(1,1),0.8f,1.7f,com.aquiris.motion.tween.transition.CubicEase.Out);
		
		// The 5 s delays start the fade-out after the entrance tweens have finished, the last of
		// which ends at 1.7 + 0.8 = 2.5 s.
		ByteTween.Add(_textAgreggorDefeated,"alpha",-0.1f,0.6f,5.0f,com.aquiris.motion.tween.transition.CubicEase.Out);
		ByteTween.Add(_textComeBack,"alpha",-0.1f,0.6f,5.0f,com.aquiris.motion.tween.transition.CubicEase.Out);
	}
}
