/*
 * Shows a five-digit score. SetPoints clamps the value to 0..99999 and sets each sprite's "_Ratio"
 * to its digit*0.1, with the leftmost sprite holding the most significant digit. Start shows 0.
 */
using UnityEngine;

public class PointsMenu : MonoBehaviour {
	
	public GUI3DSprite _firtsPoints;
	public GUI3DSprite _secPoints;
	public GUI3DSprite _thirdPoints;
	public GUI3DSprite _fortPoints;
	public GUI3DSprite _fifthPoints;
	
	private int _points;
	
	private int points{
		get{
			return this._points;
		}
		set{
			// Clamping makes 123456 show as 99999 and any negative value show as 0.
			_points = Mathf.Clamp(value,0,99999);
			
			// For 12345: unidade 5, dezena 4, centena 3, milhar 2, dezenaMilhar 1, shown left to
			// right as 1 2 3 4 5.
			int unidade = _points-(_points/10)*10;
			int dezena = (_points-(_points/100)*100 - _points%10)/10;
			int centena = (_points - (_points/1000)*1000 - (_points%100))/100;
			int milhar = (_points - (_points/10000)*10000 - (_points%1000))/1000;
			int dezenaMilhar = (_points - (_points/100000)*100000 - (_points%10000))/10000;
			
			// Each digit maps to a tenth of the ratio, so a digit of 7 gives 0.7.
			_firtsPoints.renderer.material.SetFloat("_Ratio",dezenaMilhar*0.1f);
			_secPoints.renderer.material.SetFloat("_Ratio",milhar*0.1f);
			_thirdPoints.renderer.material.SetFloat("_Ratio",centena*0.1f);
			_fortPoints.renderer.material.SetFloat("_Ratio",dezena*0.1f);
			_fifthPoints.renderer.material.SetFloat("_Ratio",unidade*0.1f);
		}
	}
	
	// Use this for initialization
	void Start () {
		SetPoints(0);
	}
	
	public void SetPoints(int p_points)
	{
		points = p_points;
	}
}
