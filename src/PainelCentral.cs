/*
 * Builds a modal panel that freezes gameplay by dropping Time.timeScale to 0.0001 while it is
 * open. The constructor creates the sprites, buttons and text fields, and Initialize lays them out
 * and wires their mouse listeners. Callers set level and pointsToNextLevel and then call Show; the
 * close button calls Hide. Two tab buttons switch between a masked, scrollable combo list and an
 * instructions image, and the arrow buttons step _currentShowingLevel through
 * painelLevelsPosition, tweening the list and a slider marker. An alpha below zero marks the panel
 * as hidden, and Draw then skips it.
 */
using UnityEngine;
using com.aquiris.motion.tween;
using com.aquiris.gui;
using com.aquiris.math;
using com.aquiris.events;
using com.aquiris.motion.tween.transition;
using com.aquiris.system;

public class PainelCentral : GUIContainer 
{
	public Texture2D[] textures;
	
	public ButtonInterrogation buttonInterrogation;
	
	private GUISprite _spriteBlack;
	
	private GUISprite _backgroundTras;
	private GUISprite _background;
		
	private RolloverButton _buttonArrowDown;
	private RolloverButton _buttonArrowUp;	
	private RolloverButton _buttonFechar;
	private GUISprite _circleSlider;
	
	private GUIContainer _janelaContainerEsquerda;
	private GUIContainer _janelaMascaraEsquerda;
	private GUISprite _janelaDinamicaEsquerda;
	
	private GUIContainer _janelaContainerDireita;
	private GUIContainer _janelaMascaraDireita;	
	private GUISprite _janelaDinamicaDireita;
	
	private GUISprite _esferaCentral;
	private GUISprite _esferaCentralPontosBrilho;
	private GUISprite _esferaCentraGlow;
	
	private RolloverButton _buttonInstructions;
	private RolloverButton _buttonMovesList;
	private GUITextField _textNextLevel;
	private GUITextField _textPointsToNextLevel;

	/// <summary>
	/// Hold timer shared by both arrow buttons: MouseStay adds to it, and each auto-step or MouseUp
	/// resets it to zero.
	/// </summary>
	private float _buttonHoldTime = 0;

	private int _level;
	private int _pointsToNextLevel;
	private bool _isShowing;

	private GUIContainer _maskContainer;
	private GUIContainer _mask;
	
	private GUIContainer _childMaskContainer;
	private GUIBitmap _spriteCombos;
	private GUIBitmap _spriteComboInativo;
	
	private GUISprite _instructionsImage;
	
	/// <summary>
	/// Index into painelLevelsPosition for the level currently scrolled into view, kept between 0
	/// and painelLevelsPosition.Length-1 (13) by the arrow handlers.
	/// </summary>
	private int _currentShowingLevel;
	
	/// <summary>
	/// Y offsets for _childMaskContainer, one per level (14 entries), growing more negative so each
	/// step scrolls the combo list further up inside the mask.
	/// </summary>
	private int[] painelLevelsPosition = 
	{ -20, -166, -250, -343, -433, -524, -614, -704, -794, -885, -976, -1065, -1150, -1240 };
	
	public PainelCentral()
	{
		// Starts below zero so Draw skips the panel until Show sets alpha to 1.
		this.alpha = -0.1f;
		isShowing = false;
		
		_spriteBlack = new GUISprite(GUIManager.GetTexture("blackdot"));
		AddChild(_spriteBlack);
		
		_backgroundTras = new GUISprite( GUIManager.GetTexture("janela_dinamica_background_tras") );
		
		_background = new GUISprite( GUIManager.GetTexture("janela_dinamica_background") );
		
		_buttonArrowDown = new RolloverButton( GUIManager.GetTexture("janela_dinamica_button_down_normal"),
			GUIManager.GetTexture("janela_dinamica_button_down_over")  );
		_buttonArrowUp = new RolloverButton( GUIManager.GetTexture("janela_dinamica_button_up_normal"),
			GUIManager.GetTexture("janela_dinamica_button_up_over")  );
		_buttonFechar = new RolloverButton( GUIManager.GetTexture("janela_dinamica_button_fechar_normal"),
			GUIManager.GetTexture("janela_dinamica_button_fechar_over")  );
		
		_circleSlider = new GUISprite( GUIManager.GetTexture("janela_dinamica_slider") );
		
		_janelaContainerEsquerda = new GUIContainer();
		_janelaContainerEsquerda.mouseEnabled = false;
		_janelaMascaraEsquerda = new GUIContainer();
		_janelaDinamicaEsquerda = new GUISprite( GUIManager.GetTexture("janela_dinamica_janela_esquerda") );
		
		_janelaContainerDireita = new GUIContainer();
		_janelaContainerDireita.mouseEnabled = false;
		_janelaMascaraDireita = new GUIContainer();
		_janelaDinamicaDireita = new GUISprite( GUIManager.GetTexture("janela_dinamica_janela_direita") );
		
		_esferaCentral = new GUISprite( GUIManager.GetTexture("janela_dinamica_circle") );
		_esferaCentralPontosBrilho = new GUISprite( GUIManager.GetTexture("janela_dinamica_circle_brilho_luz") );
		_esferaCentraGlow = new GUISprite( GUIManager.GetTexture("janela_dinamica_circle_glow") );
		
		_buttonInstructions = new RolloverButton( GUIManager.GetTexture("janela_dinamica_bt_instructions"), 
				GUIManager.GetTexture("janela_dinamica_bt_instructions_over") );
		// Uses the "over" texture for both states so the moves-list tab starts looking selected,
		// matching the combo list being the visible tab at first.
		_buttonMovesList = new RolloverButton( GUIManager.GetTexture("janela_dinamica_bt_moves_list_over"),
				GUIManager.GetTexture("janela_dinamica_bt_moves_list_over") );
		
		
		_texturInstructionsNormal = GUIManager.GetTexture("janela_dinamica_bt_instructions");
		_texturInstructionsSelected = GUIManager.GetTexture("janela_dinamica_bt_instructions_over");
		_texturComboListNormal = GUIManager.GetTexture("janela_dinamica_bt_moves_list");
		_texturComboListOver = GUIManager.GetTexture("janela_dinamica_bt_moves_list_over");
		
		
		// The spaces leave room for _textPointsToNextLevel, which is placed over this gap in
		// Initialize.
		_textNextLevel = new GUITextField("","Next Level >                  pts");
		_textNextLevel.autoSize = TextFieldAutoSize.AutoSize;
		_textNextLevel.font = GUIManager.GetFont("DieppeBold Oblique_13");
		_textNextLevel.width = 280;
		_textNextLevel.color = new XColor(153,167,116);
		_textNextLevel.mouseEnabled = false;
		
		_textPointsToNextLevel = new GUITextField("","0000");
		_textPointsToNextLevel.relativePivotX = 0.5f;
		_textPointsToNextLevel.autoSize = TextFieldAutoSize.AutoSize;
		_textPointsToNextLevel.aligment = TextFieldAligment.Center;
		_textPointsToNextLevel.font = GUIManager.GetFont("DieppeBold Oblique_20");
		_textPointsToNextLevel.color = new XColor(153,167,116);
		_textPointsToNextLevel.mouseEnabled = false;
		_textPointsToNextLevel.width = 400;
		
		_maskContainer = new GUIContainer();
		_mask = new GUIContainer();
		_childMaskContainer = new GUIContainer();
		// Starts at the scroll offset for level 0.
		_childMaskContainer.y = painelLevelsPosition[0];
		
		_spriteCombos = new GUIBitmap( GUIManager.GetTexture("lista_combos") );
		_spriteCombos.mouseEnabled = false;
		_spriteCombos.scaleMode = BitmapScaleMode.NoScale;
		_spriteCombos.height = 159;
		_spriteCombos.v = 0.88f;
		_spriteCombos.position = new Vector2(0,0);
		
		
		_spriteComboInativo = new GUIBitmap( GUIManager.GetTexture("lista_combos_inativo"));
		_spriteComboInativo.mouseEnabled = false;
		_spriteComboInativo.visible = true;
		
		
		
		_instructionsImage = new GUISprite( GUIManager.GetTexture("instructions_img") );
		
		
		
		Initialize();
		
	}
	
	/// <summary>
	/// Keeps both centre-pivoted backgrounds in the middle of the panel; Initialize's width of 900
	/// puts them at x = 450.
	/// </summary>
	override public float width 
	{
		get { return base.width; }
		set 
		{
			base.width = value;
			_background.x = value*0.5f;	
			_backgroundTras.x = value*0.5f;
		}
	}
	
	override public float height
	{
		get { return base.height; }
		set 
		{
			base.height = value;
			_background.y = value*0.5f;
			_backgroundTras.y = value*0.5f;
		}
	}
	
	/// <summary>
	/// Grows the active combo strip by 91 per level and shifts its v by 0.06652. For example, level
	/// 2 gives height 159 + 182 = 341 and v = 0.88377 - 0.13304 = 0.75073. Level 0 matches the
	/// constructor's 159 and 0.88.
	/// </summary>
	public int level 
	{
		get { return _level; }
		set 
		{ 
			_level = value; 
			if(_spriteCombos != null) 
			{
				_spriteCombos.height = 159 + value*91;
				_spriteCombos.v = 0.88377f - 0.06652f*value;
			}
		}
	}
	
	public int pointsToNextLevel 
	{
		get { return _pointsToNextLevel; }
		set 
		{
			_pointsToNextLevel = value;
			// The format item index "0000" parses as 0, so the number prints as a plain integer;
			// zero or negative values show "MAX".
			if(value > 0)
				_textPointsToNextLevel.text = string.Format("{0000:0}",value);
			else
				_textPointsToNextLevel.text = "MAX";
		}
	}
	
	/// <summary>
	/// Show and Hide do not set this flag. The close handler clears it, so callers must set it to
	/// true when opening the panel.
	/// </summary>
	public bool isShowing 
	{
		get { return _isShowing; }
		set { _isShowing = value; }
	}
	
	
	private void Initialize()
	{
		
		
		// Scales the overlay by the stage size so it covers the stage; it starts transparent until
		// Show fades it to 0.8.
		_spriteBlack.scale = new Vector2(GUIStage.stage.width,GUIStage.stage.height);
		_spriteBlack.mouseEnabled = false;
		_spriteBlack.alpha = 0f;
		// Runs after _background and _backgroundTras exist, because the width and height setters
		// position them.
		this.width = 900;
		this.height = 500;
		
		_backgroundTras.relativePivot = new Vector2(0.5f,0.5f);
		this.AddChild(_backgroundTras);
		
		_textPointsToNextLevel.position = new Vector2(422,89);
		_backgroundTras.AddChild(_textPointsToNextLevel);
		
		_buttonArrowDown.position = new Vector2(504,314);
		_buttonArrowDown.transitionTime = 0.12f;
		_buttonArrowDown.AddListener(GUIMouseEventType.MouseDown, delegate(GUIBaseEvent ev) 
		{ 
			// Steps down only until the last index (13). The list then tweens to that offset, and
			// the slider follows. Slider y = arrowUp.y + 40 - offset/1180*160. For example, at
			// index 13 that is 72 + 40 + 1240/1180*160 ≈ 280.1.
			if(_currentShowingLevel < painelLevelsPosition.Length-1) 
			{
				_currentShowingLevel++;
				ByteTween.Add<float>(_childMaskContainer,"y", painelLevelsPosition[_currentShowingLevel],
					0.4f*Time.timeScale,0f,CubicEase.Out);
				
				ByteTween.Add<float>(_circleSlider,"y", _buttonArrowUp.y+40-painelLevelsPosition[_currentShowingLevel]/1180f*160,
					0.3f*Time.timeScale,0f,CubicEase.Out);
			}
		}); 
		_buttonArrowDown.AddListener(GUIMouseEventType.MouseStay, delegate(GUIBaseEvent ev) 
		{ 
			// Divides by Time.timeScale, the same factor every tween duration here is multiplied
			// by. Once the total passes 0.45, one more step fires and the timer restarts.
			_buttonHoldTime += GUIStage.stage.deltaTime/Time.timeScale;
			
			if(_currentShowingLevel < painelLevelsPosition.Length-1 && _buttonHoldTime > 0.45f) 
			{
				_buttonHoldTime = 0;
				_currentShowingLevel++;
				ByteTween.Add<float>(_childMaskContainer,"y", painelLevelsPosition[_currentShowingLevel],
					0.4f*Time.timeScale,0f,CubicEase.Out);
				
				ByteTween.Add<float>(_circleSlider,"y", _buttonArrowUp.y+40-painelLevelsPosition[_currentShowingLevel]/1180f*160,
					0.3f*Time.timeScale,0f,CubicEase.Out);
			}
		}); 
		_buttonArrowDown.AddListener(GUIMouseEventType.MouseUp, delegate(GUIBaseEvent ev) 
		{ 
			// Resets the timer so the next press starts a fresh 0.45 delay before auto-repeat.
			_buttonHoldTime = 0;
		}); 
		_backgroundTras.AddChild(_buttonArrowDown);
			
		
		
		_buttonArrowUp.position = new Vector2(504,72);
		_buttonArrowUp.transitionTime = 0.12f;
		_buttonArrowUp.AddListener(GUIMouseEventType.MouseDown, delegate(GUIBaseEvent ev) 
		{ 
			if(_currentShowingLevel > 0) 
			{
				_currentShowingLevel--;
				ByteTween.Add<float>(_childMaskContainer,"y", painelLevelsPosition[_currentShowingLevel],
					0.4f*Time.timeScale,0f,CubicEase.Out);
				ByteTween.Add<float>(_circleSlider,"y", _buttonArrowUp.y+40-painelLevelsPosition[_currentShowingLevel]/1180f*160,
					0.3f*Time.timeScale,0f,CubicEase.Out);
				
			}
		}); 
		_buttonArrowUp.AddListener(GUIMouseEventType.MouseStay, delegate(GUIBaseEvent ev) 
		{ 
			_buttonHoldTime += GUIStage.stage.deltaTime/Time.timeScale;
			
			if(_currentShowingLevel > 0 && _buttonHoldTime > 0.45f) 
			{
				_buttonHoldTime = 0;
				_currentShowingLevel--;
				ByteTween.Add<float>(_childMaskContainer,"y", painelLevelsPosition[_currentShowingLevel],
					0.4f*Time.timeScale,0f,CubicEase.Out);
				ByteTween.Add<float>(_circleSlider,"y", _buttonArrowUp.y+40-painelLevelsPosition[_currentShowingLevel]/1180f*160,
					0.3f*Time.timeScale,0f,CubicEase.Out);
			}
		}); 
		_buttonArrowUp.AddListener(GUIMouseEventType.MouseUp, delegate(GUIBaseEvent ev) 
		{ 
			_buttonHoldTime = 0;
		}); 
		_backgroundTras.AddChild(_buttonArrowUp);
			
		
		_buttonFechar.position = new Vector2(231,306);
		_buttonFechar.transitionTime = 0.12f;
		// Acts only while isShowing is true, so repeated clicks during the closing animation do
		// not start Hide again.
		_buttonFechar.AddListener(GUIMouseEventType.MouseDown, delegate(GUIBaseEvent ev) 
		{ 
			if(isShowing) 
			{
				Hide();
				isShowing = false;
				ButtonInterrogation.buttonInterrogation.NewLevel(false);
			}
		}); 

		
		// Places the slider at (517,112), close to the 114.7 that the arrow formula gives for
		// offset -20 at index 0.
		_circleSlider.position = _buttonArrowUp.position + new Vector2(13,40);
		_backgroundTras.AddChild(_circleSlider);
		
		_buttonInstructions.position = new Vector2(66,84);
		_buttonInstructions.transitionTime = 0.12f;
		_buttonInstructions.AddListener(GUIMouseEventType.MouseDown, delegate(GUIBaseEvent ev) 
		{ 
			// Cancels pending fades on both tab contents so rapid tab switching does not leave an
			// older fade running. The incoming content waits 0.4 while the outgoing one fades out.
			ByteTween.Cancel(_maskContainer);
			ByteTween.Cancel(_instructionsImage);
			
			ByteTween.Add<float>(_maskContainer,"alpha",0f,0.5f*Time.timeScale,0f,CubicEase.Out);
			ByteTween.Add<float>(_instructionsImage,"alpha",1f,0.5f*Time.timeScale,0.4f*Time.timeScale,CubicEase.Out);
			
			
			// Fades the scroll controls to -0.1, the same below-zero alpha this panel uses to mark
			// itself hidden.
			ByteTween.Add<float>(_buttonArrowDown,"alpha",-0.1f,0.5f*Time.timeScale, 0f,CubicEase.Out);
			ByteTween.Add<float>(_buttonArrowUp,"alpha",-0.1f,0.5f*Time.timeScale, 0f,CubicEase.Out);
			ByteTween.Add<float>(_circleSlider,"alpha",-0.1f,0.5f*Time.timeScale, 0f,CubicEase.Out);
			
			// Swaps the normal textures so only the active tab shows its highlighted image.
			_buttonInstructions.normalTexture = _texturInstructionsSelected;
			_buttonMovesList.normalTexture = _texturComboListNormal;
		});
		_backgroundTras.AddChild(_buttonInstructions);
		
		_buttonMovesList.position = new Vector2(175,84);
		_buttonMovesList.transitionTime = 0.12f;
		_buttonMovesList.AddListener(GUIMouseEventType.MouseDown, delegate(GUIBaseEvent ev) 
		{ 
			ByteTween.Cancel(_maskContainer);
			ByteTween.Cancel(_instructionsImage);
			
			ByteTween.Add<float>(_instructionsImage,"alpha",0f,0.5f*Time.timeScale,0f,CubicEase.Out);
			// Brings the combo list back after the instructions fade, and returns the scroll
			// controls to full alpha.
			ByteTween.Add<float>(_maskContainer,"alpha",1f,0.5f*Time.timeScale,0.4f*Time.timeScale,CubicEase.Out);
			
			
			ByteTween.Add<float>(_buttonArrowDown,"alpha",1f,0.5f*Time.timeScale, 0f,CubicEase.Out);
			ByteTween.Add<float>(_buttonArrowUp,"alpha",1f,0.5f*Time.timeScale, 0f,CubicEase.Out);
			ByteTween.Add<float>(_circleSlider,"alpha",1f,0.5f*Time.timeScale, 0f,CubicEase.Out);
			
			_buttonMovesList.normalTexture = _texturComboListOver;
			_buttonInstructions.normalTexture = _texturInstructionsNormal;
		});
		_backgroundTras.AddChild(_buttonMovesList);
		
		_textNextLevel.position = new Vector2(325,97);
		_backgroundTras.AddChild(_textNextLevel);

		
		_backgroundTras.AddChild(_maskContainer);
		_childMaskContainer.AddChild(_spriteComboInativo);
		_childMaskContainer.AddChild(_spriteCombos);
		_maskContainer.position = new Vector2(30,130);
		_maskContainer.AddChild(_mask);
		// The 458x200 mask clips _childMaskContainer, so only the part of the list scrolled into
		// this window shows.
		_mask.hasMask = true;
		_mask.maskSize = new Vector2(458,200);
		_mask.AddChild(_childMaskContainer);
		
		_instructionsImage.position = new Vector2(30,125);
		_instructionsImage.alpha = 0f;
		_instructionsImage.mouseEnabled = false;
		_backgroundTras.AddChild(_instructionsImage);
		
		_backgroundTras.AddChild(_buttonFechar);
		
		
		
		_janelaContainerDireita.position = new Vector2(290,58);
		_janelaContainerDireita.mouseEnabled = false;
		_backgroundTras.AddChild(_janelaContainerDireita);
		// Each masked window clips its sliding sprite; Show moves the sprites 330 outward inside
		// these masks.
		_janelaMascaraDireita.hasMask = true;
		_janelaMascaraDireita.maskSize = new Vector2(278,313);
		_janelaContainerDireita.AddChild(_janelaMascaraDireita);
		_janelaMascaraDireita.AddChild(_janelaDinamicaDireita);
		
		_janelaContainerEsquerda.position = new Vector2(23,58);
		_janelaContainerEsquerda.mouseEnabled = false;
		_backgroundTras.AddChild(_janelaContainerEsquerda);
		_janelaMascaraEsquerda.hasMask = true;
		_janelaMascaraEsquerda.maskSize = new Vector2(370,313);
		_janelaContainerEsquerda.AddChild(_janelaMascaraEsquerda);
		_janelaMascaraEsquerda.AddChild(_janelaDinamicaEsquerda);
		_janelaDinamicaDireita.mouseEnabled = false;
		
		// Added to this container after _backgroundTras, so it comes later in the child order than
		// the buttons and windows.
		_background.relativePivot = new Vector2(0.5f,0.5f);
		_background.mouseEnabled = false;
		this.AddChild(_background);
		
		_esferaCentral.position = new Vector2(272,158);
		_esferaCentral.relativePivot = new Vector2(0.5f,0.5f);
		_janelaDinamicaEsquerda.AddChild(_esferaCentral);
		_esferaCentralPontosBrilho.position = new Vector2(272,158);
		_esferaCentralPontosBrilho.relativePivot = new Vector2(0.5f,0.5f);
		// The sphere and its glow rest at 36 degrees. Show turns them to 126 and Hide turns them
		// back; the highlight sprite is never rotated.
		_esferaCentral.rotation = 36;
		_janelaDinamicaEsquerda.AddChild(_esferaCentralPontosBrilho);
		_esferaCentraGlow.position = new Vector2(272,158);
		_esferaCentraGlow.relativePivot = new Vector2(0.5f,0.5f);
		_esferaCentraGlow.rotation = 36;
		_esferaCentraGlow.alpha = 0f;
		_janelaDinamicaEsquerda.AddChild(_esferaCentraGlow);
	}
	
	public void Show()
	{
		this.alpha = 1;
		// Opens the list scrolled to the player's current level and places the slider to match,
		// without tweening.
		_currentShowingLevel = _level;
		_childMaskContainer.y = painelLevelsPosition[_currentShowingLevel];
		_circleSlider.y = _buttonArrowUp.y+40-painelLevelsPosition[_currentShowingLevel]/1180f*160;

		// Pauses gameplay; pausedTimeScale is read after this line, so every delay and duration
		// below scales by 0.0001.
		Time.timeScale = 0.0001f;
		
		float pausedTimeScale = Time.timeScale;
		
		// Timeline in scaled units: the overlay fades over 0–0.7, the sphere turns at 0.75–0.85,
		// the windows slide open at 1.2–1.5, and the glow appears at 1.6.
		ByteTween.Add<float>(_spriteBlack,"alpha",0.8f,0.7f*pausedTimeScale,0f,LinearEase.Ease);
		
		ByteTween.Add<float>(this,"alpha",1f,.1f*pausedTimeScale,0.6f*pausedTimeScale,LinearEase.Ease);
		ByteTween.Add<float>(_esferaCentral,"rotation",126,0.1f*pausedTimeScale,0.75f*pausedTimeScale,LinearEase.Ease);
		ByteTween.Add<float>(_esferaCentraGlow,"rotation",126,0.1f*pausedTimeScale,0.75f*pausedTimeScale,LinearEase.Ease);
		
		Timer.TimedAttrib(1.6f*pausedTimeScale, _esferaCentraGlow, "alpha", 1);
		
		ByteTween.Add<float>(_janelaDinamicaEsquerda,"x",-330f,0.3f*pausedTimeScale,1.2f*pausedTimeScale,LinearEase.Ease);
		ByteTween.Add<float>(_janelaDinamicaDireita,"x",330f,0.3f*pausedTimeScale,1.2f*pausedTimeScale,LinearEase.Ease);
		
		// Reassigns the stored value only to refresh the points text through the setter.
		pointsToNextLevel = _pointsToNextLevel;
		
	}
	
	public void Hide()
	{
		
		// Reads the time scale Show set, so the closing timeline uses the same scaled units.
		float pausedTimeScale = Time.timeScale;
		
		// Finishes any running slide first, so the closing tween starts from the open position
		// even if Show's slide has not completed.
		ByteTween.Finish(_janelaDinamicaEsquerda,"x");
		ByteTween.Finish(_janelaDinamicaDireita,"x");
		
		ByteTween.Add<float>(_janelaDinamicaEsquerda,"x",0f,0.2f*pausedTimeScale,0f*pausedTimeScale,LinearEase.Ease);
		ByteTween.Add<float>(_janelaDinamicaDireita,"x",0f,0.2f*pausedTimeScale,0f*pausedTimeScale,LinearEase.Ease);
		
		ByteTween.Add<float>(_esferaCentral,"rotation",36,0.1f*pausedTimeScale,0.5f*pausedTimeScale,LinearEase.Ease);
		ByteTween.Add<float>(_esferaCentraGlow,"rotation",36,0.1f*pausedTimeScale,0.5f*pausedTimeScale,LinearEase.Ease);
		
		// Closing order: the windows close over 0–0.2, the sphere turns back at 0.5–0.6, the glow
		// hides at 0.8, and the panel fades at 0.9–1.0.
		Timer.TimedAttrib(0.8f*pausedTimeScale, _esferaCentraGlow, "alpha", -0.1f);
		
		// At 1.3 the game's time scale returns to 1, and the panel alpha goes below zero. From
		// then on Draw skips the whole panel, including the overlay, which is never faded out
		// itself.
		Timer.TimedFunction(1.3f*pausedTimeScale, delegate() 
		{ 
			Time.timeScale = 1;
			
			this.alpha = -0.1f;
		});
		
		
		ByteTween.Add<float>(this,"alpha",0f,.1f*pausedTimeScale,0.9f*pausedTimeScale,LinearEase.Ease);
	}
	
	protected override void Draw()
	{
		// Any negative alpha skips this container and all its children; zero still draws.
		if(alpha < 0)
		{
			return;
		}
		
		base.Draw();
		
	}
	
	/// <summary>
	/// Cached tab textures that the tab handlers swap into normalTexture to mark which tab is
	/// selected.
	/// </summary>
	private Texture2D _texturInstructionsNormal;
	private Texture2D _texturInstructionsSelected;
	private Texture2D _texturComboListNormal;
	private Texture2D _texturComboListOver;
	
}
