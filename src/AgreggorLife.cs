/*
 * Drives a floating boss life bar. SetLife clamps a fraction to 0..1 and tweens the bar texture's
 * x scale, and Update turns the object toward the assigned camera every frame.
 */
using UnityEngine;
using com.aquiris.motion.tween;
using com.aquiris.motion.tween.transition;

public class AgreggorLife : MonoBehaviour
{
	#region private fields
	private float _life;
	private Transform _thisTransform;
	#endregion
	
	#region public fields
	public Transform lifeTextureTransform;
	public Camera mainCamera;
	#endregion
	
	void Start()
	{		
		SetLife(1f);
		_thisTransform = this.transform;
	}
	
	void Update()
	{
		_thisTransform.LookAt(mainCamera.transform.position);
	}
	
	public void SetLife(float p_value)
	{
		_life = Mathf.Clamp(p_value, 0f, 1f);
		// For example, life 0.25 targets an x scale of 0.75 times the constant, so the texture
		// widens as life falls, over 0.5 seconds with cubic ease-out.
		ByteTween.Add(lifeTextureTransform, "localScale", new Vector3( (1f - _life) * 0.1926956f, lifeTextureTransform.localScale.y, lifeTextureTransform.localScale.z), 0.5f, 0, CubicEase.Out);
	}
}
