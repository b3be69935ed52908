// Stand-in for the Unity engine's textures (UnityEngine.Texture and Texture2D), written for this
// project: named, sized and blank; nothing holds pixels.

namespace UnityEngine
{
	public class Texture : Object
	{
		private int _width;
		private int _height;

		public virtual int width
		{
			get { return _width; }
			set { _width = value; }
		}

		public virtual int height
		{
			get { return _height; }
			set { _height = value; }
		}
	}

	public class Texture2D : Texture
	{
		public Texture2D(int p_width, int p_height)
		{
			width = p_width;
			height = p_height;
		}
	}
}
