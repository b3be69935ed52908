using UnityEngine;
using com.aquiris.math;
using com.aquiris.system;
using com.aquiris.gui;
using com.aquiris.events;
using com.aquiris.motion.tween;
using com.aquiris.motion.tween.transition;

public enum ScreenEvents {
    PLAY_GAME = 4000,
    CLOSE_INSTRUCTIONS = 4001,
    CLOSE_HISTORY = 4002,
    TRY_AGAIN = 4003,
    LEAVE_GAME = 4004
}

/// <summary>
/// Game-over overlay: dark backdrop, title, score and retry button, all starting transparent and
/// faded in by Show.
/// </summary>
public class TelaGameOver : GUIContainer
{
    public const int MENU = (int)ScreenEvents.LEAVE_GAME;
    public const int RETRY = (int)ScreenEvents.TRY_AGAIN;
    
    private GUISprite _spriteBlack;
    private GUISprite _textGameOver;
    private GUITextField _textPoints;
    
    private RolloverButton _buttonTryAgain;
    
    private int _score;
    
	public TelaGameOver ()
	{       
        _spriteBlack = new GUISprite(GUIManager.GetTexture("blackdot"));
        AddChild(_spriteBlack);
        
        _textGameOver = new GUISprite(GUIManager.GetTexture("game_over_text"));
        AddChild(_textGameOver);
        
        _buttonTryAgain = new RolloverButton(GUIManager.GetTexture("bt_try_again_normal"),
                                             GUIManager.GetTexture("bt_try_again_over"));
        AddChild(_buttonTryAgain);
        
        // Placeholder text sets up the five-digit layout before any score is given.
        _textPoints = new GUITextField("","00000");
        
        AddChild(_textPoints);
        
        Initialize();
	}
    
    public int score {
        set {
            // Score is clamped to 0..99999 so it always fits five digits; for example 123 shows as
            // 00123 and -5 shows as 00000.
            _score = Mathf.Clamp(value,0,99999);
            if (_textPoints != null)
                _textPoints.text = string.Format("{0:00000}",_score);
        }
        get {
            return _score;   
        }
    }
    
    private void Initialize() {
        //
        // @Config Sprite Black
        //
        _spriteBlack.scale = new Vector2(GUIStage.stage.width,GUIStage.stage.height);
        _spriteBlack.alpha = 0.0f;
        
        //
        // @Config Text Game Over
        //
        _textGameOver.relativePivot = new Vector2(0.5f,0.5f);
        _textGameOver.position = new Vector2(GUIStage.stage.width * 0.5f, GUIStage.stage.height*0.5f + 48.0f);
        _textGameOver.alpha = 0.0f;
        
        //
        // @Config Try Again Button
        //
        
        //
        // @Note : Normalmente o pivot de um GUIDisplayObject por sua vez, relativo ao pivot do seu pai.
        //          O GUIStage é resolução independente, por tanto suas coordenadas são modificadas de acordo
        //          com a resolução original de autoria. Mas como o botão foi criado dentro de um Controlador,
        //          o valor do Screen.width é o width de sua área, por tanto as coordenadas são X em diferentes
        //          resoluções.
        //
        _buttonTryAgain.position = new Vector2(Screen.width*0.5f - _buttonTryAgain.width*0.5f, 320.0f);
        // Listener on the container dispatches TRY_AGAIN for whoever listens to this screen.
        _buttonTryAgain.transitionTime = 0.06f;
        _buttonTryAgain.alpha = 0.0f;
        
        _buttonTryAgain.AddListener(GUIMouseEventType.RELEASE, delegate(GUIBaseEvent ev) {
           this.Dispatch((int) ScreenEvents.TRY_AGAIN);
        });
        
        //
        // @Config Textfield Points
        //
        _textPoints.position = new Vector2(470,404);
        _textPoints.font = GUIManager.GetFont("DieppeBold Oblique_30");
        _textPoints.color = new XColor(0xFFDBDBDB);
        _textPoints.autoSize = TextFieldAutoSize.BOTH;
        _textPoints.alpha = 0.0f;
            
    }
    
    /// <summary>
    /// Container becomes visible at once while children fade in on a staggered delay after a one
    /// second wait: backdrop at 1.0 s, title at 1.7 s, button at 2.0 s, score at 2.3 s.
    /// </summary>
    public void Show() {
        alpha = 1.0f;
        float _delay = 1.0f;
        
        // Backdrop stops at 0.8 alpha so the game stays partly visible behind it.
        ByteTween.Add(_spriteBlack, "alpha", 0.8f, 0.9f, .0f+_delay, CubicEase.Out);
        ByteTween.Add(_textGameOver,"alpha", 1.0f, 0.5f, 0.7f+_delay,CubicEase.Out);
        ByteTween.Add(_buttonTryAgain,"alpha", 1.0f, 0.5f, 1.0f+_delay, CubicEase.Out);
        ByteTween.Add(_textPoints,"alpha", 1.0f, 0.5f, 1.3f+_delay, CubicEase.Out);
    }
    
    public void Hide() {
        //
        // @Nota Importante: É importante remover todas as tweens "fantasmas" no tempo correto
        //                   para que não haja problemas de animação conflitantes.
        //
        ByteTween.Cancel(_textPoints);
        ByteTween.Cancel(_spriteBlack);
        ByteTween.Cancel(_textGameOver);
        ByteTween.Cancel(_buttonTryAgain);

        // Targets of -0.1 push alpha below zero so that Draw skips the screen completely.
        ByteTween.Add(_textPoints, "alpha",-0.1f, 0.5f, 0.9f, CubicEase.Out);
        ByteTween.Add(_spriteBlack,"alpha", -0.1f, 0.9f, 1.0f, CubicEase.Out);
        ByteTween.Add(_textGameOver,"alpha", -0.1f, 0.5f, .9f, CubicEase.Out);
        ByteTween.Add(_buttonTryAgain,"alpha", -0.1f, 0.5f, .0f, CubicEase.Out);
        
        // The container is hidden after 1.5 s, a point by which the shorter tweens have run out.
        Timer.TimedAttrib(1.5f,this,"alpha",-0.1f);
    }
    
    /// <summary>
    /// Hides everything at once without tweens; any pending tweens are left running.
    /// </summary>
    public void HideNow() {
        _spriteBlack.alpha = -0.1f;
        _textGameOver.alpha = -0.1f;
        _buttonTryAgain.alpha = -0.1f;
        _textPoints.alpha = -0.1f;
        
        this.alpha = -0.1f;
    }
    
    /// <summary>
    /// Negative alpha means hidden; drawing is skipped entirely rather than drawn transparent.
    /// </summary>
    protected override void Draw() {
        if (alpha < 0) {
            return;   
        }
        base.Draw();
    }
}
