/*
 * Full-screen story panel: a background with a continue button that dispatches CLOSE_HISTORY, the
 * same value as H1_PRESSED, when released. Show and Hide tween the container alpha linearly over
 * the given time with no delay. Hide aims for -0.1, so once the tween ends the Draw override skips
 * drawing because alpha is negative.
 */
using UnityEngine;
using com.aquiris;
using com.aquiris.gui;
using com.aquiris.events;
using com.aquiris.math;
using com.aquiris.motion.tween;
using com.aquiris.motion.tween.transition;

public class TelaHistoria1 : GUIContainer
{
    public const int H1_PRESSED = (int)ScreenEvents.CLOSE_HISTORY;
    
    private GUISprite _background;
    private RolloverButton _buttonContinue;
    
	public TelaHistoria1 ()
	{
        _background = new GUISprite(GUIManager.GetTexture("background_historia1"));
        AddChild(_background);
        
        _buttonContinue = new RolloverButton(GUIManager.GetTexture("bt_play_normal_history"),
                                             GUIManager.GetTexture("bt_play_over_history"));
        AddChild(_buttonContinue);
        
        Initialize();
	}
    
    private void Initialize() {
        // Centers the button horizontally. Its width comes from the hit sprite, which is sized
        // from the normal texture.
        _buttonContinue.position = new Vector2(stage.width*0.5f - _buttonContinue.width*0.5f, 460.0f);
        _buttonContinue.transitionTime = 0.04f;
        _buttonContinue.AddListener(GUIMouseEventType.RELEASE, delegate(GUIBaseEvent ev) {
            this.Dispatch((int)ScreenEvents.CLOSE_HISTORY);
        });
        
    }
    
    public void Show(float p_time) {
        ByteTween.Add(this,"alpha",1.0f,p_time,0.0f,LinearEase.Ease);
    }
    
    public void Hide(float p_time) {
        ByteTween.Add(this,"alpha",-0.1f,p_time,0.0f,LinearEase.Ease);
    }
    
    protected override void Draw() {
        if (alpha < 0) {
            return;   
        }
        base.Draw();
    }
}
