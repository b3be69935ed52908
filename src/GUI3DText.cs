/*
 * A 3D GUI element that shows text through its TextMesh, which is filled from textInitial at start
 * and updated through the text property.
 */
using UnityEngine;

public class GUI3DText : GUI3DElement{
	private string _text;
	private TextMesh _textMesh;
	
	public string text{
		set{
			_text = value;
			_textMesh.text = value;
		}
		get{return _text;}
	}
	
	public string textInitial;
	
	
	
	public void Start(){
		base.Start();
		_textMesh = (TextMesh)GetComponent(typeof(TextMesh));
		_textMesh.text = textInitial;
	}
	
	public void Update()
	{
		base.Update();
	}
}
