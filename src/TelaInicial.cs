/*
 * Start screen with a background and a play button that dispatches PLAY_GAME, the value of
 * PLAY_PRESSED, when released. Show and Hide tween the container alpha linearly with no delay.
 * Hide ends at -0.1, and the Draw override skips drawing while alpha is negative.
 */
using UnityEngine;
using com.aquiris.gui;
using com.aquiris.events;
using com.aquiris.math;
using com.aquiris.motion.tween;
using com.aquiris.motion.tween.transition;

public class TelaInicial : GUIContainer
{
    public const int PLAY_PRESSED = (int)ScreenEvents.PLAY_GAME;
    
    private GUISprite _background;
    private RolloverButton _buttonPlay;
    
    public TelaInicial ()
	{
        _background = new GUISprite(GUIManager.GetTexture("tInicial_background"));
        AddChild(_background);
        
        _buttonPlay = new RolloverButton(GUIManager.GetTexture("bt_play_normal"),
                                         GUIManager.GetTexture("bt_play_over"));
        AddChild(_buttonPlay);
        
        Initialize();
	}
    
    private void Initialize() {
        
        _buttonPlay.y = 425.0f;
        // The pivot x is half the button width, and x is then shifted left by the same amount. For
        // example, a width of 200 gives a pivot of (100, 0.5) and x = 367.99997.
        _buttonPlay.pivot = new Vector2(_buttonPlay.width*0.5f,0.5f);
        _buttonPlay.x = 467.99997f - _buttonPlay.width*0.5f;
        _buttonPlay.transitionTime = 0.15f;
        _buttonPlay.AddListener(GUIMouseEventType.RELEASE, delegate(GUIBaseEvent ev) {
           this.Dispatch((int)ScreenEvents.PLAY_GAME);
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
