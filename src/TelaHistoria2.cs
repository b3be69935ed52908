/*
 * Second story panel, laid out like the first but with its own background and a fixed button
 * position. Releasing the button dispatches CLOSE_HISTORY. Show and Hide tween alpha linearly, and
 * Hide aims for -0.1 so that Draw stops drawing once alpha is negative. Unlike the first panel, it
 * has no public event constant.
 */
using UnityEngine;
using com.aquiris;
using com.aquiris.gui;
using com.aquiris.events;
using com.aquiris.math;
using com.aquiris.motion.tween;
using com.aquiris.motion.tween.transition;

public class TelaHistoria2 : GUIContainer
{
    private GUISprite _background;
    private RolloverButton _buttonContinue;
	
    public TelaHistoria2 ()
	{
        _background = new GUISprite(GUIManager.GetTexture("background_historia2"));
        AddChild(_background);
        
        
        _buttonContinue = new RolloverButton(GUIManager.GetTexture("bt_play_normal_history"),
                                             GUIManager.GetTexture("bt_play_over_history"));
        AddChild(_buttonContinue);
        
        Initialize();
	}
    
    private void Initialize() {
        // Absolute coordinates that do not depend on stage size or button width, unlike the other
        // panels.
        _buttonContinue.position = new Vector2(755.0f,455.0f);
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
