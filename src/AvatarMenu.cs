/*
 * Drives an avatar HUD panel from three values: level, life and special. The level is shown by
 * tweening the level sprite's shader "_Ratio" toward the level number. Life sets the z scale of
 * the yellow sprite, and special sets the rotation of two arc sprites. Start sets all three to
 * zero. SetLevel also passes the level to GUIManager.painelCentral and switches
 * ButtonInterrogation into its new-level state when the level changes. The life and special
 * getters only return the last value stored by their setters.
 */
using UnityEngine;
using com.aquiris.motion.tween;
using com.aquiris.motion.tween.transition;
using com.aquiris.manager;

public class AvatarMenu : MonoBehaviour {
	
	public GUI3DSprite _spriteNumberLevel;
	public GUI3DSprite _spriteYellowAvatar;
	
	public GUI3DSprite _spriteArcoSlider;
	public GUI3DSprite _spriteArcoSliderNewLife;
	
	public ButtonInterrogation _buttonInterrogation;
	
	
	private float _life;
	public float life{
		get{
			return this._life;
		}
	}
	
	private int _level;
	private int level{
		get{
			return _level;
		}
		set{
			_level = value;
		}
	}
	
	private float _special;
	public float special{
		get{
			return this._special;
		}
	}
	
	/// <summary>
	/// This property has no backing field, so ByteTween can animate it by name; each read or write
	/// goes straight to the material's "_Ratio" float.
	/// </summary>
	public float levelRatio{
		set{
			_spriteNumberLevel.renderer.material.SetFloat("_Ratio",value);
		}
		get{
			return _spriteNumberLevel.renderer.material.GetFloat("_Ratio");
		}
	}
	
	
	// Use this for initialization
	void Start () {
		SetSpecial(0);
		
		SetLevel(0);
		// Setting z to the zero-life value first means the SetLife(0) tween that follows starts
		// and ends at the same value.
		_spriteYellowAvatar.transform.localScale = new Vector3(_spriteYellowAvatar.transform.localScale.x, _spriteYellowAvatar.transform.localScale.y, -0.08072615f);	// Life ViewOffsetScale
		SetLife(0);
	}
	
	public void SetLife(float p_value)
	{
		_life = p_value;
		
		// Negative life is raised to 0, but there is no upper limit, so values above 1 keep
		// growing the scale.
		if(_life < 0)
		{
			_life = 0;
			p_value = 0;
		}
		
		// Below 1 the scale tweens over 0.4s; at 1 or more it is set at once. Screen.height/900.0f
		// is float division, so on a 1800px-tall screen the life term doubles.
		if(_life < 1f)
			ByteTween.Add(_spriteYellowAvatar.transform, "localScale", new Vector3(_spriteYellowAvatar.transform.localScale.x,
																					_spriteYellowAvatar.transform.localScale.y,
																					-0.08072615f + (_life * -0.5503498f) * (Screen.height/900.0f)), // Life ViewOffsetScale
			                     									0.4f,
																	0.0f,
																	CubicEase.Out);
		else
			_spriteYellowAvatar.transform.localScale = new Vector3(_spriteYellowAvatar.transform.localScale.x,
																	_spriteYellowAvatar.transform.localScale.y,
																	-0.08072615f + (_life * -0.5503498f) * (Screen.height/900.0f)); // Life ViewOffsetScale
	}
	
	public void SetLevel(int p_level)
	{
		// The level is limited to 0..13, the same count as the combo textures in ComboUnlocked.
		p_level = Mathf.Clamp (p_level, 0, 13);
		
		GUIManager.painelCentral.level = p_level;
		
		// This compares against the old level, which is only overwritten at the end, so this check
		// and the tween duration below must come before that assignment.
		if(p_level != level)
			_buttonInterrogation.NewLevel(true);
		
		// Any running levelRatio tween is cancelled so two tweens do not write the same property.
		ByteTween.Cancel(this, "levelRatio");
		// Duration is 0.3s per level step, so going from 2 to 5 takes 0.9s.
		ByteTween.Add(this, "levelRatio", (float)p_level, (p_level - level) * 0.3f, 0.0f, CubicEase.Out);
		
		level = p_level;
	}
	
	/// <summary>
	/// The arc angle is 34 - value*180 degrees, so 0 gives 34° and 1 gives -146°. On a rise both
	/// arcs tween with overshoot. Otherwise the NewLife arc snaps and the main arc follows after a
	/// 0.8s delay.
	/// </summary>
	public void SetSpecial(float p_value)
	{
		if(p_value > _special)
		{
			if(p_value > 0)
			{
				ByteTween.Add(_spriteArcoSlider.transform, "rotation", Quaternion.Euler(new Vector3(34 - p_value * 180,270,90)), 0.5f, 0.0f, CubicEase.OutBack);
				ByteTween.Add(_spriteArcoSliderNewLife.transform, "rotation", Quaternion.Euler(new Vector3(34 - p_value *180,270,90)), 0.5f, 0.0f, CubicEase.OutBack);
			}
			else
			{
				_spriteArcoSlider.transform.rotation = Quaternion.Euler(new Vector3(34 - p_value * 180,270,90));
				_spriteArcoSliderNewLife.transform.rotation = Quaternion.Euler(new Vector3(34 - p_value * 180,270,90));
			}
		}
		else
		{
			_spriteArcoSliderNewLife.transform.rotation = Quaternion.Euler(new Vector3(34 - p_value * 180,270,90));
			
			ByteTween.Cancel(_spriteArcoSlider.transform);
			ByteTween.Add(_spriteArcoSlider.transform, "rotation", Quaternion.Euler(new Vector3(34 - p_value * 180,270,90)), 0.5f, 0.8f, CubicEase.Out);
		}
		
		// The value is stored last, because the branches above compare against the previous value.
		_special = p_value;
	}
	
}
