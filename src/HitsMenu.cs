/*
 * A combo hit counter. Three digit sprites show the count through shader "_Ratio" at digit*0.1,
 * alongside a label, a splash and a milestone badge. SetPoints reveals everything for counts above
 * 1 and sets the badge when the count steps onto 15, 20, 30 or 40. ClearPoints hides everything
 * and zeroes the count. Update also calls TimerManager.Update every frame.
 */
using UnityEngine;
using com.aquiris.manager;
using com.aquiris.motion.tween;
using com.aquiris.motion.tween.transition;

public class HitsMenu : MonoBehaviour {
	
	public GUI3DSprite _centenaPoints;
	public GUI3DSprite _dezenaPoints;
	public GUI3DSprite _unidadePoints;
	
	public GUI3DSprite _textComboHits;
	public GUI3DSprite _hitStatesSprites;
	public Texture2D[] hitStates;
	
	public GUI3DSprite _splash;
	
	private int _points;
	private int points{
		get{
			return this._points;
		}
		set{
			
			// For 247: unidade 247-240 = 7, dezena (247-200-7)/10 = 4, centena (247-0-47)/100 = 2.
			// Values of 1000 or more show only their last three digits.
			int unidade = value-(value/10)*10;
			int dezena = (value-(value/100)*100 - value%10)/10;
			int centena = (value - (value/1000)*1000 - (value%100))/100;
			
			_centenaPoints.renderer.material.SetFloat("_Ratio",centena*0.1f);
			_dezenaPoints.renderer.material.SetFloat("_Ratio",dezena*0.1f);
			_unidadePoints.renderer.material.SetFloat("_Ratio",unidade*0.1f);
			
			_points = value;
		}
	}
	
	private bool _showingHits;
	private float _timeShowing;
	
	// Use this for initialization
	void Start () {
		_showingHits = false;
		_timeShowing = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if(_showingHits)
		{
			_timeShowing += Time.deltaTime;
			if(_timeShowing > 2)
			{
			}
		}
		
		TimerManager.Update();
	}
	
	public void SetPoints(int p_points)
	{
		int oldPoints = points;
		points = p_points;
		
		// A count of 0 or 1 updates the digits but leaves visibility as it was.
		if(p_points > 1)
		{
			_showingHits = true;
			_timeShowing = 0;
			
			_centenaPoints.alpha = 1;
			_dezenaPoints.alpha = 1;
			_unidadePoints.alpha = 1;
			
			_textComboHits.alpha = 1;
			
			ByteTween.Add(_splash, "alpha", 0.4f, 1.0f, 0.0f, CubicEase.Out);
			
			// A badge appears only on an exact +1 step, so a jump from 13 to 15 shows none. The
			// hitStates array needs at least four entries.
			if(oldPoints == 14 && p_points == 15)
			{
				ByteTween.Add(_hitStatesSprites, "alpha", 1.0f, 0.3f, 0.0f, CubicEase.Out);
				_hitStatesSprites.renderer.material.mainTexture = hitStates[0];
			}
			else if(oldPoints == 19 && p_points == 20)
			{
				ByteTween.Add(_hitStatesSprites, "alpha", 1.0f, 0.3f, 0.0f, CubicEase.Out);
				_hitStatesSprites.renderer.material.mainTexture = hitStates[1];
			}
			else if(oldPoints == 29 && p_points == 30)
			{
				ByteTween.Add(_hitStatesSprites, "alpha", 1.0f, 0.3f, 0.0f, CubicEase.Out);
				_hitStatesSprites.renderer.material.mainTexture = hitStates[2];
			}
			else if(oldPoints == 39 && p_points == 40)
			{
				ByteTween.Add(_hitStatesSprites, "alpha", 1.0f, 0.3f, 0.0f, CubicEase.Out);
				_hitStatesSprites.renderer.material.mainTexture = hitStates[3];
			}
		}
	}
	
	public void ClearPoints()
	{
		_centenaPoints.alpha = 0;
		_dezenaPoints.alpha = 0;
		_unidadePoints.alpha = 0;
		
		_textComboHits.alpha = 0;
		_hitStatesSprites.alpha = 0;
		
		// The splash tween is finished before alpha is zeroed, so the tween's end value does not
		// stay on screen.
		ByteTween.Finish(_splash);
		_splash.alpha = 0;
		
		_showingHits = false;
		_timeShowing = 0;
		// This writes the field, not the property, so the digit ratios stay as they were. The next
		// SetPoints then compares against 0.
		_points = 0;
	}
	
}
