// Stand-in for the Unity engine's Rect (UnityEngine), written for this project: an axis-aligned 2D rectangle given by its x/y minimum corner, width and height.
namespace UnityEngine
{
	public struct Rect
	{
		private float _x;
		private float _y;
		private float _width;
		private float _height;

		public Rect(float p_x, float p_y, float p_width, float p_height)
		{
			_x = p_x;
			_y = p_y;
			_width = p_width;
			_height = p_height;
		}

		public static Rect MinMaxRect(float p_xMin, float p_yMin, float p_xMax, float p_yMax)
		{
			return new Rect(p_xMin, p_yMin, p_xMax - p_xMin, p_yMax - p_yMin);
		}

		public float x
		{
			get => _x;
		}

		public float y
		{
			get => _y;
		}

		public float width
		{
			get => _width;
		}

		public float height
		{
			get => _height;
		}

		public Vector2 position
		{
			get => new Vector2(_x, _y);
		}

		public Vector2 size
		{
			get => new Vector2(_width, _height);
		}

		public Vector2 center
		{
			get => new Vector2(_x + _width * 0.5f, _y + _height * 0.5f);
		}

		public float xMin
		{
			get => _x;
		}

		public float yMin
		{
			get => _y;
		}

		public float xMax
		{
			get => _x + _width;
		}

		public float yMax
		{
			get => _y + _height;
		}

		// Min edges inclusive, max edges exclusive.
		public bool Contains(Vector2 p_point)
		{
			return p_point.x >= xMin && p_point.x < xMax && p_point.y >= yMin && p_point.y < yMax;
		}
	}
}
