/*
 * Keeps name-keyed lookups of the textures and fonts assigned in the inspector, and creates each
 * GUI screen lazily the first time its static property is read. Most screens go into one shared
 * 900 by 500 container, while the central panel and the game-over screen go straight onto the
 * stage. Update advances all ByteTween animations, and OnGUI draws the stage when updateGui is
 * set. ClearStage drops every cached screen so that later reads build new ones.
 */
using UnityEngine;
using com.aquiris.gui;
using com.aquiris.motion.tween;
using com.aquiris.events;
using System.Collections.Generic;
/// <summary>
/// Gui manager.
/// </summary>
public class GUIManager : MonoBehaviour{

    /// <summary>
    /// These lookups are static, so they survive level reloads; Start fills each one only while it
    /// is still null, so the arrays of any later GUIManager are ignored.
    /// </summary>
    private static Dictionary<string, Texture2D> dictTextures;	
    private static Dictionary<string, Font>		 dictFonts;
	public static GUIManager				instance;
    public Texture2D[]	textures;
    public Font[]		fonts;
    public GUIStage		stage;
    public bool			updateGui;
	
	private static GUIContainer _container;
	/// <summary>
	/// Created and attached to the stage on first read; ClearStage resets it to null so the next
	/// read builds a new one.
	/// </summary>
	private static GUIContainer container
	{
		get
		{
			if (_container == null)
			{
				_container = new GUIContainer();
                _container.width = 900;
                _container.height = 500;
				GUIStage.stage.AddChild(_container);
			}
			return _container;
		}
	}
	
	public void Start(){
		instance = this;
		if (dictTextures == null){
	        dictTextures = new Dictionary<string, Texture2D>();
	        for (int i = 0; i < textures.Length; i++){
	            if (textures[i] != null)
	                dictTextures.Add(textures[i].name, textures[i]);
	        }
		}
		if (dictFonts == null){
	        dictFonts = new Dictionary<string, Font>();
	        if (fonts != null){
	            for (int i = 0; i < fonts.Length; i++){
	                // A duplicate font name makes Dictionary.Add throw.
	                dictFonts.Add(fonts[i].name, fonts[i]);
	            }
	        }
		}
    }
	
	private static PainelCentral _painelCentral;
	public static PainelCentral painelCentral{
		get{
			if (_painelCentral == null) {
				_painelCentral = new PainelCentral();
				// Reading the property here returns the instance just stored, because the field is
				// already set.
				GUIStage.stage.AddChild(painelCentral);
			}
			return _painelCentral;
		}
	}
	
	private static TelaInicial _telaInicial;
	public static TelaInicial telaInicial{
		get{
			if (_telaInicial == null) {
				_telaInicial = new TelaInicial();
				container.AddChild(_telaInicial);
			}
			return _telaInicial;
		}
	}
	
	private static TelaInstructions _telaInstructions;
	public static TelaInstructions telaInstructions{
		get{
			if (_telaInstructions == null) {
				_telaInstructions = new TelaInstructions();
				container.AddChild(_telaInstructions);
			}
			return _telaInstructions;
		}
	}
	
	private static TelaHistoria1 _history1;
	public static TelaHistoria1 history1{
		get{
			if (_history1 == null) {
				_history1 = new TelaHistoria1();
				container.AddChild(_history1);
			}
			return _history1;
		}
	}
	
	private static TelaGameOver _gameOver;
	public static TelaGameOver gameOver{
		get{
			if (_gameOver == null) {
				_gameOver = new TelaGameOver();
				GUIStage.stage.AddChild(_gameOver);
			}
			return _gameOver;
		}
	}
	
	private static ComboUnlocked _comboUnlocked;
	public static ComboUnlocked comboUnlocked{
		get{
			if (_comboUnlocked == null) {
				_comboUnlocked = new ComboUnlocked();
				container.AddChild(_comboUnlocked);
			}
			return _comboUnlocked;
		}
	}
	
	private static GetReadyAgreggor _getReadyAgreggor;
	public static GetReadyAgreggor getReadyAgreggor{
		get{
			if (_getReadyAgreggor == null) {
				_getReadyAgreggor = new GetReadyAgreggor();
				container.AddChild(_getReadyAgreggor);
			}
			return _getReadyAgreggor;
		}
	}
	
	private static AgreggorDefeated _agreggorDefeated;
	public static AgreggorDefeated agreggorDefeated{
		get{
			if (_agreggorDefeated == null) {
				_agreggorDefeated = new AgreggorDefeated();
				container.AddChild(_agreggorDefeated);
			}
			return _agreggorDefeated;
		}
	}
	
	private void Update()
	{
		// Drives every ByteTween each frame, so tweens started elsewhere advance only while this
		// component updates.
		ByteTween.Update();
	}
	
	private void OnGUI(){
		if (updateGui){
	        GUIStage.Display();
		}
    }
    
	public static Texture2D GetTexture(string p_name){
		// A missing name logs an error and returns null instead of throwing, unlike GetFont.
		if (GUIManager.dictTextures.ContainsKey(p_name))
	        return GUIManager.dictTextures[p_name];
		
		Debug.LogError("Nao encontradada textura: " + p_name.ToUpper());
		return null;
	}
	
    public static Font GetFont(string p_font){
		if (dictFonts!=null && dictFonts.ContainsKey(p_font)){
            return dictFonts[p_font];
		}
        // Throws both when the name is missing and when Start has not yet built the dictionary.
        throw new System.Exception("Font not found!");
    }
	
    /// <summary>
    /// Only the container, the central panel and the game-over screen are direct stage children, so
    /// only they need RemoveChild.
    /// </summary>
    public static void ClearStage(){
		// Every cached screen leaves the stage and is forgotten, so the reloaded level builds
		// them afresh.
		if (_container != null) GUIStage.stage.RemoveChild(_container);
		if (_painelCentral != null) GUIStage.stage.RemoveChild(_painelCentral);
		if (_gameOver != null) GUIStage.stage.RemoveChild(_gameOver);
		_container = null;
		_painelCentral = null;
		_telaInicial = null;
		_telaInstructions = null;
		_history1 = null;
		_gameOver = null;
		_comboUnlocked = null;
		_getReadyAgreggor = null;
		_agreggorDefeated = null;
    }
}
