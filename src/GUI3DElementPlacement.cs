using UnityEngine;

/// <summary>
/// The placing half of GUI3DElement: the element is put at initialPixelInset on the camera that
/// draws its layer, and put there again whenever the screen size changes.
/// </summary>
public abstract partial class GUI3DElement
{
	public void Start()
	{
		thisTransform = transform;
		
		// The camera that draws the element is the one whose culling mask holds its layer.
		Camera[] cameras = Camera.allCameras;
		for(int i = 0; i < cameras.Length; i++)
		{
			if((cameras[i].cullingMask & (1 << gameObject.layer)) != 0)
			{
				cameraGUI = cameras[i];
				break;
			}
		}
		
		oldSreenSize = new Vector2(Screen.width, Screen.height);
		pixelInset = initialPixelInset;
	}
	
	public void Update()
	{
		if(oldSreenSize.x != Screen.width || oldSreenSize.y != Screen.height)
		{
			oldSreenSize = new Vector2(Screen.width, Screen.height);
			pixelInset = _pixelInset;
		}
	}
}
