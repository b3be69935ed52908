/*
 * Logs a message when clicked while the pointer is over it.
 */
using UnityEngine;

public class ButtonFullScreen : GUI3DButton {
	
	void OnMouseOver()
	{
		if(Input.GetMouseButtonDown(0))
		{
			Debug.Log("ButtonFullScreen");
		}
	}
}
