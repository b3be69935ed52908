// Stand-in for the Unity engine's Rect (UnityEngine), written for this project: an axis-aligned 2D rectangle given by its x/y minimum corner, width and height.
using System;
using System.Globalization;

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

		public Rect(Rect p_source)
		{
			_x = p_source._x;
			_y = p_source._y;
			_width = p_source._width;
			_height = p_source._height;
		}

		public static Rect MinMaxRect(float p_xMin, float p_yMin, float p_xMax, float p_yMax)
		{
			return new Rect(p_xMin, p_yMin, p_xMax - p_xMin, p_yMax - p_yMin);
		}

		public float x
		{
			get => _x;
			set => _x = value;
		}

		public float y
		{
			get => _y;
			set => _y = value;
		}

		public float width
		{
			get => _width;
			set => _width = value;
		}

		public float height
		{
			get => _height;
			set => _height = value;
		}

		public Vector2 position
		{
			get => new Vector2(_x, _y);
			set
			{
				_x = value.x;
				_y = value.y;
			}
		}

		public Vector2 size
		{
			get => new Vector2(_width, _height);
			set
			{
				_width = value.x;
				_height = value.y;
			}
		}

		public Vector2 center
		{
			get => new Vector2(_x + _width * 0.5f, _y + _height * 0.5f);
			set
			{
				_x = value.x - _width * 0.5f;
				_y = value.y - _height * 0.5f;
			}
		}

		// Setting a min edge moves it and keeps the opposite edge in place.
		public float xMin
		{
			get => _x;
			set
			{
				float max = xMax;
				_x = value;
				_width = max - _x;
			}
		}

		public float yMin
		{
			get => _y;
			set
			{
				float max = yMax;
				_y = value;
				_height = max - _y;
			}
		}

		public float xMax
		{
			get => _x + _width;
			set => _width = value - _x;
		}

		public float yMax
		{
			get => _y + _height;
			set => _height = value - _y;
		}

		public void Set(float p_x, float p_y, float p_width, float p_height)
		{
			_x = p_x;
			_y = p_y;
			_width = p_width;
			_height = p_height;
		}

		// Min edges inclusive, max edges exclusive.
		public bool Contains(Vector2 p_point)
		{
			return p_point.x >= xMin && p_point.x < xMax && p_point.y >= yMin && p_point.y < yMax;
		}

		// Only x and y count.
		public bool Contains(Vector3 p_point)
		{
			return p_point.x >= xMin && p_point.x < xMax && p_point.y >= yMin && p_point.y < yMax;
		}

		public bool Overlaps(Rect p_other)
		{
			return p_other.xMax > xMin && p_other.xMin < xMax && p_other.yMax > yMin && p_other.yMin < yMax;
		}

		public static bool operator ==(Rect p_a, Rect p_b) => p_a._x == p_b._x && p_a._y == p_b._y && p_a._width == p_b._width && p_a._height == p_b._height;
		public static bool operator !=(Rect p_a, Rect p_b) => !(p_a == p_b);

		public override bool Equals(object p_other) => p_other is Rect && this == (Rect)p_other;

		public override int GetHashCode() => HashCode.Combine(_x, _y, _width, _height);

		public override string ToString()
		{
			return "(x:" + _x.ToString("F2", CultureInfo.InvariantCulture) + ", y:" + _y.ToString("F2", CultureInfo.InvariantCulture) + ", width:" + _width.ToString("F2", CultureInfo.InvariantCulture) + ", height:" + _height.ToString("F2", CultureInfo.InvariantCulture) + ")";
		}
	}
}
