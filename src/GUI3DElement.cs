/*
 * Positions 3D GUI objects in screen pixels relative to a chosen screen edge or the centre,
 * converts that point through the GUI camera into world space, and exposes the material alpha.
 */
using UnityEngine;

public abstract partial class GUI3DElement : MonoBehaviour {
	
	public GUI3DAlignmentVertical alignVertical;
	public GUI3DAlignmentHorizontal alignHorizontal;
	public Vector3 initialPixelInset;
	
	private Vector2 _pixelInset;
	private float _alpha;
	private Camera cameraGUI;
	private Transform thisTransform;
	private Vector2 oldSreenSize;
	private Vector3 initialScale;
	private RaycastHit hitTest;
	
	
	/// <summary>
    /// Position offset relative to the location and alignment of the control.
    /// </summary>
    public Vector2 pixelInset{
		set{
			_pixelInset = value;
			// The camera conversion uses depth 0, so the object's previous Z is saved here and
			// restored afterwards.
			float originalZ = thisTransform.position.z;
			float newX;
			float newY;
			// The anchor is Screen.width for RIGHT, half the width (integer division) for MIDDLE,
			// and otherwise 0. For example, MIDDLE on an 800-px-wide screen with x = 10 gives 410.
			newX = (alignHorizontal == GUI3DAlignmentHorizontal.RIGHT ? Screen.width : alignHorizontal == GUI3DAlignmentHorizontal.MIDDLE ? Screen.width/2 : 0)+value.x;
			newY = (alignVertical == GUI3DAlignmentVertical.TOP ? Screen.height : alignVertical == GUI3DAlignmentVertical.MIDDLE ? Screen.height/2 : 0)+value.y;
			thisTransform.position = cameraGUI.ScreenToWorldPoint(new Vector3(newX,newY,0));
			thisTransform.position = new Vector3(thisTransform.position.x,thisTransform.position.y,originalZ);
		}
        get{return _pixelInset;}
  	}
	
	public float alpha{
		set{
			// Only the alpha channel changes; the RGB values are read back and kept.
			Color color = renderer.material.color;
			renderer.material.color = new Color(color.r, color.g, color.b, value);
		}
		get{return renderer.material.color.a;}
	}
}
