// Working replacement for the studio framework's GUI display object (com.aquiris.gui.GUIDisplayObject
// and GUIMouseEventType), written from this project's callers: position, size, scale, rotation, alpha
// and pivot relative to the parent, drawn by GUIStage.Display through UnityEngine.GUI.
using UnityEngine;
using com.aquiris.events;

namespace com.aquiris.gui
{
	// Mouse event types share the int space of the screens' own events (4000-4004 in src/).
	public static class GUIMouseEventType
	{
		public const int ROLL_OVER = 100;
		public const int ROLL_OUT = 101;
		public const int MouseDown = 102;
		public const int MouseStay = 103;
		public const int MouseUp = 104;
		public const int RELEASE = 105;
		public const int RELEASE_OUTSIDE = 106;
	}

	public abstract class GUIDisplayObject : GUIEventDispatcher
	{
		#region Fields
		internal GUIContainer parent;
		private float _x;
		private float _y;
		private float _width;
		private float _height;
		private bool _widthSet;
		private bool _heightSet;
		private Vector2 _scale = new Vector2(1f, 1f);
		private float _rotation;
		private float _alpha = 1f;
		// The pivot is a pixel offset plus a fraction of the size; setting one form clears the other.
		private Vector2 _pivot;
		private Vector2 _relativePivot;
		private bool _visible = true;
		private bool _mouseEnabled = true;
		#endregion

		#region Placement
		public float x
		{
			get { return _x; }
			set { _x = value; }
		}

		public float y
		{
			get { return _y; }
			set { _y = value; }
		}

		public Vector2 position
		{
			get { return new Vector2(_x, _y); }
			set
			{
				_x = value.x;
				_y = value.y;
			}
		}

		// Unscaled size: the natural size (texture, text, children) until set.
		public virtual float width
		{
			get { return _widthSet ? _width : naturalSize.x; }
			set
			{
				_width = value;
				_widthSet = true;
			}
		}

		public virtual float height
		{
			get { return _heightSet ? _height : naturalSize.y; }
			set
			{
				_height = value;
				_heightSet = true;
			}
		}

		public Vector2 size
		{
			set
			{
				width = value.x;
				height = value.y;
			}
		}

		public Vector2 scale
		{
			get { return _scale; }
			set { _scale = value; }
		}

		// Degrees, clockwise on screen, around the pivot.
		public float rotation
		{
			get { return _rotation; }
			set { _rotation = value; }
		}

		// Multiplied down the tree, each level clamped to 0..1 for drawing. A negative alpha draws
		// nothing but is not skipped by itself: the screens skip their Draw at negative alpha.
		public float alpha
		{
			get { return _alpha; }
			set { _alpha = value; }
		}

		// The point of the object, in its own unscaled pixels, that sits at position.
		public Vector2 pivot
		{
			get
			{
				Vector2 result = _pivot;
				if (_relativePivot.x != 0f)
				{
					result.x += _relativePivot.x * width;
				}
				if (_relativePivot.y != 0f)
				{
					result.y += _relativePivot.y * height;
				}
				return result;
			}
			set
			{
				_pivot = value;
				_relativePivot = Vector2.zero;
			}
		}

		public Vector2 relativePivot
		{
			set
			{
				_relativePivot = value;
				_pivot = Vector2.zero;
			}
		}

		public float relativePivotX
		{
			set
			{
				_relativePivot.x = value;
				_pivot.x = 0f;
			}
		}

		public bool visible
		{
			set { _visible = value; }
		}

		// Whether this object itself can be the mouse target; its children are not affected.
		public bool mouseEnabled
		{
			get { return _mouseEnabled; }
			set { _mouseEnabled = value; }
		}

		// Always the one stage, so a screen can read its size while it is still being built.
		public GUIStage stage
		{
			get { return GUIStage.stage; }
		}

		internal virtual Vector2 naturalSize
		{
			get { return Vector2.zero; }
		}
		#endregion

		#region Drawing
		// Called by GUIStage inside this object's transform; an override that returns early leaves the
		// object, and everything under it, undrawn and deaf to the mouse for that frame.
		protected virtual void Draw()
		{
		}

		internal void Render()
		{
			if (!_visible)
			{
				return;
			}
			GUIStage.PushTransform(this);
			try
			{
				Draw();
			}
			finally
			{
				GUIStage.PopTransform();
			}
		}
		#endregion
	}
}
