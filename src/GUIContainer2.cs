/*
 * A GUIContainer whose Draw override only calls the base drawing.
 */
using UnityEngine;
using com.aquiris.gui;

public class GUIContainer2 : GUIContainer {

	public GUIContainer2(){}
	
	protected override void Draw ()
	{
		base.Draw ();
	}
}
