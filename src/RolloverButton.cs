/*
 * A GUI button that shows its state by changing layer alpha: the texture constructors chain
 * upward, each adding one state sprite and its mouse listeners. The first texture that is not null
 * sizes a hidden hit sprite, and the listeners sit on that sprite. A separate text constructor
 * builds only a text field whose color changes on roll over and roll out. Each change either
 * happens at once or is tweened, depending on whether transitionTime is positive.
 */
using UnityEngine;
using com.aquiris.gui;
using com.aquiris.events;
using com.aquiris.math;
using com.aquiris.motion.tween;
using com.aquiris.motion.tween.transition;

public class RolloverButton : GUIContainer
{
    /// <summary>
    /// State layers: an alpha of 0 hides a layer and 1 shows it, and they stack in the order they
    /// were added.
    /// </summary>
    private GUISprite _normalSprite;
    private GUISprite _overSprite;
    private GUISprite _activeSprite;
    private GUISprite _lastTexture;
    
    /// <summary>
    /// Invisible hit area that receives the roll and release events used by the texture
    /// constructors.
    /// </summary>
    private GUISprite _button;
    private GUITextField _textButton;
    
    /// <summary>
    /// The transitionTime setter keeps this in step with _transitionTime; while it is false, state
    /// changes are instant.
    /// </summary>
    private bool _useTransitions = false;
    private float _transitionTime = 0.0f;
    
    
	/// <summary>
	/// Creates all four sprites at alpha 0; the texture constructors chain to this one and then
	/// show only the normal sprite.
	/// </summary>
	public RolloverButton ()
	{
        _normalSprite = new GUISprite();
        _normalSprite.alpha = 0.0f;
        AddChild(_normalSprite);
        
        _overSprite = new GUISprite();
        _overSprite.alpha = 0.0f;
        AddChild(_overSprite);
        
        _activeSprite = new GUISprite();
        _activeSprite.alpha = 0.0f;
        AddChild(_activeSprite);

        _button = new GUISprite();
        _button.alpha = 0.0f;
        AddChild(_button);
	}
    
    /// <summary>
    /// Does not chain to this(), so every sprite field stays null and only the text field exists.
    /// The listeners capture the two colors passed in.
    /// </summary>
    public RolloverButton(string p_buttonText, Font p_font, XColor p_normalColor, XColor p_overColor)
    {
        _textButton = new GUITextField();
        _textButton.font = p_font;
        _textButton.autoSize = TextFieldAutoSize.BOTH;
        _textButton.color = p_normalColor;
        _textButton.singleLine = true;
        _textButton.text = p_buttonText;
        
        // The tween length is _transitionTime*Time.timeScale with no delay; for example, 0.15 at a
        // timeScale of 0.5 lasts 0.075.
        _textButton.AddListener( GUIMouseEventType.ROLL_OVER, delegate(GUIBaseEvent ev) {
            if (!_useTransitions) {
                _textButton.color = p_overColor;  
            } else {
                ByteTween.Add(_textButton,"color",p_overColor,
                              _transitionTime*Time.timeScale,0.0f,LinearEase.Ease);
            }
        });

        _textButton.AddListener( GUIMouseEventType.ROLL_OUT, delegate(GUIBaseEvent ev) {
            if (!_useTransitions) {
                _textButton.color = p_normalColor;  
            } else {
                ByteTween.Add(_textButton,"color",p_normalColor,
                              _transitionTime*Time.timeScale,0.0f,LinearEase.Ease);
            }
        });
        
        AddChild(_textButton);
    }
    
    /// <summary>
    /// A null texture returns early, which leaves every sprite hidden and _button with no texture
    /// or size.
    /// </summary>
    public RolloverButton( Texture2D p_normalTexture ) : this() {
        if (p_normalTexture == null) {
            return;   
        }
        //
        // @Pressupoem que o width e o height são os mesmos para todos os estados do botão
        //
        InitializeButton(p_normalTexture);
        
        _normalSprite.texture = p_normalTexture;
        _normalSprite.alpha = 1.0f;
    }
    
    /// <summary>
    /// If the over texture is null, no roll listeners are added. If only the normal texture was
    /// null, _button is sized from this texture instead.
    /// </summary>
    public RolloverButton( Texture2D p_normalTexture, Texture2D p_overTexture ) : this(p_normalTexture) {
        if (p_overTexture == null) {
            return;
        }
        
        InitializeButton(p_overTexture);       

        _overSprite.texture = p_overTexture;
        
        // The over sprite fades in on top of the normal sprite, which stays at alpha 1 underneath
        // it.
        _button.AddListener( GUIMouseEventType.ROLL_OVER, delegate(GUIBaseEvent ev) {
            if (!_useTransitions) {
                _overSprite.alpha = 1.0f;   
            } else {
                ByteTween.Add(_overSprite, "alpha", 1.0f,
                              _transitionTime*Time.timeScale, 0.0f, LinearEase.Ease);
            }
        });

        _button.AddListener( GUIMouseEventType.ROLL_OUT, delegate(GUIBaseEvent ev) {
            if (!_useTransitions) {
                _overSprite.alpha = 0.0f;   
            } else {
                ByteTween.Add(_overSprite, "alpha", 0.0f,
                              _transitionTime*Time.timeScale, 0.0f, LinearEase.Ease);
            }
        });

    }
    
    public RolloverButton(Texture2D p_normalTexture, Texture2D p_overTexture, Texture2D p_activeTexture ) 
        : this(p_normalTexture, p_overTexture) {
        
        if (p_activeTexture == null) {
            return;
        }
        
        InitializeButton(p_activeTexture);
        
        _activeSprite.texture = p_activeTexture;
        
        // RELEASE shows the active layer, and in this class only RELEASE_OUTSIDE sets its alpha
        // back to 0.
        _button.AddListener( GUIMouseEventType.RELEASE, delegate(GUIBaseEvent ev) {
            if (!_useTransitions) {
                _activeSprite.alpha = 1.0f;   
            } else {
                ByteTween.Add(_activeSprite, "alpha", 1.0f,
                              _transitionTime*Time.timeScale, 0.0f, LinearEase.Ease);
            }

        });
        
        _button.AddListener( GUIMouseEventType.RELEASE_OUTSIDE, delegate(GUIBaseEvent ev) {
            if (!_useTransitions) {
                _activeSprite.alpha = 0.0f;   
            } else {
                ByteTween.Add(_activeSprite, "alpha", 0.0f,
                              _transitionTime*Time.timeScale, 0.0f, LinearEase.Ease);
            }

        });
                
    }
    
    /// <summary>
    /// Width is read from the hit sprite, so a text-only button, where _button is null, cannot read
    /// this property.
    /// </summary>
    public override float width {
        get { return _button.width; }
        set {
            if (_normalSprite != null) {
                _normalSprite.width = value;   
            }
            
            if (_overSprite != null) {
                _overSprite.width = value;
            }
            
            if (_activeSprite != null) {
                _activeSprite.width = value;
            }
            
            if (_button != null) {
                _button.width = value;
            }
        }
    }
    
    /// <summary>
    /// Like width, this reads the hit sprite, so a text-only button throws on null. It has no
    /// setter.
    /// </summary>
    public override float height {
        get {
            return _button.height;
        }
    }
    
    /// <summary>
    /// Write-only: these setters swap the texture but do not resize _button or change alpha.
    /// </summary>
    public Texture2D normalTexture {
        set {
            _normalSprite.texture = value;   
        }
    }
    
    public Texture2D overTexture {
        set {
            _overSprite.texture = value;   
        }
    }
    
    /// <summary>
    /// Any value of zero or less, including a negative one, turns tweening off; the value is still
    /// stored as given.
    /// </summary>
    public float transitionTime {
        get {
            return _transitionTime;
        }
        set {
            if (value <= 0.0f) {
                _useTransitions = false;
            } else {
                _useTransitions = true;   
            }
            _transitionTime = value;   
        }
    }
    
    /// <summary>
    /// Write-only, and applied only to the three state sprites, not to _button.
    /// </summary>
    public override RectGuide sliceGuide {
        set {
            if (_normalSprite != null) {
                _normalSprite.sliceGuide = value;   
            }
            
            if (_overSprite != null) {
                _overSprite.sliceGuide = value;
            }
            
            if (_activeSprite != null) {
                _activeSprite.sliceGuide = value;
            }
        }
    }
    
    
    /// <summary>
    /// Returns once _button has a texture, so only the first call sets the "blackdot" texture and
    /// copies the target texture's pixel width and height.
    /// </summary>
    private void InitializeButton( Texture2D p_targetTexture ) {
        if (_button.texture != null) {
            return;
        }
        _button.texture = GUIManager.GetTexture("blackdot");
        _button.width = p_targetTexture.width;
        _button.height = p_targetTexture.height;
    }

}
