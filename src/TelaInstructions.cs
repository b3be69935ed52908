/*
 * Instruction screen with a background, a window sprite and a continue button that dispatches
 * CLOSE_INSTRUCTIONS, equal to INSTRUCTIONS_PRESSED, when released. Initialize must run after the
 * children are created, because it reads the button width and positions both of them. Show and
 * Hide tween alpha linearly, and Hide aims for -0.1 so that Draw skips drawing while alpha is
 * negative.
 */
using UnityEngine;
using com.aquiris;
using com.aquiris.gui;
using com.aquiris.events;
using com.aquiris.math;
using com.aquiris.motion.tween;
using com.aquiris.motion.tween.transition;

public class TelaInstructions : GUIContainer
{
    public const int INSTRUCTIONS_PRESSED = (int)ScreenEvents.CLOSE_INSTRUCTIONS;
    
    private GUISprite _background;
	
    private GUISprite _spriteInstructions;
    
    private RolloverButton _buttonContinue;
	public TelaInstructions ()
	{
        _background = new GUISprite(GUIManager.GetTexture("instructions_background"));
        AddChild(_background);
        
        _spriteInstructions = new GUISprite(GUIManager.GetTexture("janela_instructions"));
        AddChild(_spriteInstructions);

        _buttonContinue = new RolloverButton(GUIManager.GetTexture("bt_continue_normal"), 
                                             GUIManager.GetTexture("bt_continue_over"));
        AddChild(_buttonContinue);
        
        Initialize();
	}
    
    private void Initialize() {

        // Centered like the story panel's button, but shifted 2 units to the right.
        _buttonContinue.position = new Vector2(stage.width*0.5f - _buttonContinue.width*0.5f + 2, 460.0f);
        _buttonContinue.transitionTime = 0.04f;
        _buttonContinue.AddListener(GUIMouseEventType.RELEASE, delegate(GUIBaseEvent ev) {
            this.Dispatch((int)ScreenEvents.CLOSE_INSTRUCTIONS);
        });
        
        // A relative pivot of (0.5, 0.5) placed at half the stage width and height puts the
        // window's pivot point at the stage center.
        _spriteInstructions.relativePivot = new Vector2(0.5f,0.5f);
        _spriteInstructions.position = new Vector2(GUIStage.stage.width*0.5f,GUIStage.stage.height*0.5f);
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
