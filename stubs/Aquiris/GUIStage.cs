// Working replacement for the studio framework's GUI stage (com.aquiris.gui.GUIStage), written from this
// project's callers: the root container, screen-sized, whose Display() (called from OnGUI) draws the
// whole tree through UnityEngine.GUI and handles the mouse in the same pass.
using System.Collections.Generic;
using UnityEngine;
using com.aquiris.events;

namespace com.aquiris.gui
{
	public class GUIStage : GUIContainer
	{
		#region Types
		// 2D affine map from an object's own pixels to screen pixels (top-left origin, y down).
		private struct Affine
		{
			public float a, b, c, d, tx, ty;

			public static readonly Affine identity = new Affine { a = 1f, d = 1f };

			public Vector2 Apply(float p_x, float p_y)
			{
				return new Vector2(a * p_x + c * p_y + tx, b * p_x + d * p_y + ty);
			}

			public Affine Then(Affine p_local)
			{
				Affine r;
				r.a = a * p_local.a + c * p_local.b;
				r.b = b * p_local.a + d * p_local.b;
				r.c = a * p_local.c + c * p_local.d;
				r.d = b * p_local.c + d * p_local.d;
				r.tx = a * p_local.tx + c * p_local.ty + tx;
				r.ty = b * p_local.tx + d * p_local.ty + ty;
				return r;
			}

			public bool Inverse(Vector2 p_point, out Vector2 p_local)
			{
				float det = a * d - b * c;
				p_local = Vector2.zero;
				if (det == 0f)
				{
					return false;
				}
				float px = p_point.x - tx;
				float py = p_point.y - ty;
				p_local = new Vector2((d * px - c * py) / det, (a * py - b * px) / det);
				return true;
			}

			// Screen bounding box of the local rectangle (0, 0, w, h).
			public Rect Bounds(float p_width, float p_height)
			{
				Vector2 p0 = Apply(0f, 0f);
				Vector2 p1 = Apply(p_width, 0f);
				Vector2 p2 = Apply(0f, p_height);
				Vector2 p3 = Apply(p_width, p_height);
				float xMin = Mathf.Min(Mathf.Min(p0.x, p1.x), Mathf.Min(p2.x, p3.x));
				float yMin = Mathf.Min(Mathf.Min(p0.y, p1.y), Mathf.Min(p2.y, p3.y));
				float xMax = Mathf.Max(Mathf.Max(p0.x, p1.x), Mathf.Max(p2.x, p3.x));
				float yMax = Mathf.Max(Mathf.Max(p0.y, p1.y), Mathf.Max(p2.y, p3.y));
				return new Rect(xMin, yMin, xMax - xMin, yMax - yMin);
			}
		}

		private struct State
		{
			public Affine matrix;
			public float alpha;
		}

		private struct Mask
		{
			public Rect clip;
			public Vector2 origin;
		}
		#endregion

		#region Fields
		private static GUIStage _stage;
		private static int _lastFrame = -1;
		private static readonly List<State> _states = new List<State>();
		private static readonly List<Mask> _masks = new List<Mask>();
		private static State _state;
		private static Mask _mask;
		private static Vector2 _mouse;
		private static GUIDisplayObject _hit;
		private static GUIDisplayObject _over;
		private static GUIDisplayObject _pressed;
		private float _deltaTime;
		#endregion

		public static new GUIStage stage
		{
			get
			{
				if (_stage == null)
				{
					_stage = new GUIStage();
				}
				return _stage;
			}
		}

		public override float width
		{
			get { return Screen.width; }
		}

		public override float height
		{
			get { return Screen.height; }
		}

		// The deltaTime of the frame last displayed.
		public float deltaTime
		{
			get { return _deltaTime; }
		}

		#region Display
		public static void Display()
		{
			// Both src/GUIManager.cs and src/FrameworkManager.cs call this from OnGUI: draw once per frame.
			if (Time.frameCount == _lastFrame)
			{
				return;
			}
			_lastFrame = Time.frameCount;

			GUIStage root = stage;
			root._deltaTime = Time.deltaTime;
			Vector3 mouse = Input.mousePosition;
			_mouse = new Vector2(mouse.x, Screen.height - mouse.y);
			_hit = null;
			_states.Clear();
			_masks.Clear();
			_state.matrix = Affine.identity;
			_state.alpha = 1f;
			_mask.clip = new Rect(-1e7f, -1e7f, 2e7f, 2e7f);
			_mask.origin = Vector2.zero;

			Color color = GUI.color;
			root.Render();
			GUI.color = color;

			HandleMouse(_hit);
		}

		// The topmost target under the pointer gets the events; they bubble up to its ancestors.
		private static void HandleMouse(GUIDisplayObject p_hover)
		{
			if (p_hover != _over)
			{
				GUIDisplayObject previous = _over;
				_over = p_hover;
				if (previous != null)
				{
					Bubble(previous, GUIMouseEventType.ROLL_OUT);
				}
				if (p_hover != null)
				{
					Bubble(p_hover, GUIMouseEventType.ROLL_OVER);
				}
			}
			if (Input.GetMouseButtonDown(0))
			{
				_pressed = p_hover;
				if (p_hover != null)
				{
					Bubble(p_hover, GUIMouseEventType.MouseDown);
				}
			}
			else if (Input.GetMouseButton(0) && p_hover != null)
			{
				Bubble(p_hover, GUIMouseEventType.MouseStay);
			}
			if (Input.GetMouseButtonUp(0))
			{
				GUIDisplayObject pressed = _pressed;
				_pressed = null;
				if (p_hover != null)
				{
					Bubble(p_hover, GUIMouseEventType.MouseUp);
				}
				if (pressed != null)
				{
					Bubble(pressed, pressed == p_hover ? GUIMouseEventType.RELEASE : GUIMouseEventType.RELEASE_OUTSIDE);
				}
			}
		}

		private static void Bubble(GUIDisplayObject p_target, int p_type)
		{
			GUIBaseEvent evt = new GUIBaseEvent(p_type, p_target);
			for (GUIDisplayObject current = p_target; current != null; current = current.parent)
			{
				current.Dispatch(evt);
			}
		}
		#endregion

		#region Render state, used by the display objects while drawing
		internal static void PushTransform(GUIDisplayObject p_object)
		{
			_states.Add(_state);
			float radians = p_object.rotation * Mathf.PI / 180f;
			float cos = Mathf.Cos(radians);
			float sin = Mathf.Sin(radians);
			Vector2 scale = p_object.scale;
			Vector2 pivot = p_object.pivot;
			Affine local;
			local.a = cos * scale.x;
			local.b = sin * scale.x;
			local.c = -sin * scale.y;
			local.d = cos * scale.y;
			local.tx = p_object.x - (local.a * pivot.x + local.c * pivot.y);
			local.ty = p_object.y - (local.b * pivot.x + local.d * pivot.y);
			_state.matrix = _state.matrix.Then(local);
			_state.alpha *= Mathf.Clamp(p_object.alpha, 0f, 1f);
		}

		internal static void PopTransform()
		{
			_state = _states[_states.Count - 1];
			_states.RemoveAt(_states.Count - 1);
		}

		// Clips what follows to the local rectangle (0, 0, size), through a GUI group.
		internal static void BeginMask(Vector2 p_size)
		{
			_masks.Add(_mask);
			Rect bounds = _state.matrix.Bounds(p_size.x, p_size.y);
			GUI.BeginGroup(new Rect(bounds.x - _mask.origin.x, bounds.y - _mask.origin.y, bounds.width, bounds.height));
			_mask.origin = new Vector2(bounds.x, bounds.y);
			_mask.clip = Rect.MinMaxRect(Mathf.Max(bounds.xMin, _mask.clip.xMin), Mathf.Max(bounds.yMin, _mask.clip.yMin),
				Mathf.Min(bounds.xMax, _mask.clip.xMax), Mathf.Min(bounds.yMax, _mask.clip.yMax));
		}

		internal static void EndMask()
		{
			GUI.EndGroup();
			_mask = _masks[_masks.Count - 1];
			_masks.RemoveAt(_masks.Count - 1);
		}

		// Nothing is drawn at alpha 0 or below, or without a texture.
		internal static void DrawTexture(Texture p_texture, float p_width, float p_height)
		{
			if (p_texture != null && _state.alpha > 0f)
			{
				GUI.color = new Color(1f, 1f, 1f, _state.alpha);
				GUI.DrawTexture(GroupRect(p_width, p_height), p_texture);
			}
		}

		internal static void DrawTexture(Texture p_texture, float p_width, float p_height, Rect p_texCoords)
		{
			if (p_texture != null && _state.alpha > 0f)
			{
				GUI.color = new Color(1f, 1f, 1f, _state.alpha);
				GUI.DrawTextureWithTexCoords(GroupRect(p_width, p_height), p_texture, p_texCoords);
			}
		}

		internal static void DrawLabel(string p_text, Color p_color, Rect p_local)
		{
			float alpha = _state.alpha * p_color.a;
			if (string.IsNullOrEmpty(p_text) || alpha <= 0f)
			{
				return;
			}
			Affine matrix = _state.matrix.Then(new Affine { a = 1f, d = 1f, tx = p_local.x, ty = p_local.y });
			Rect bounds = matrix.Bounds(p_local.width, p_local.height);
			GUI.color = new Color(p_color.r, p_color.g, p_color.b, alpha);
			GUI.Label(new Rect(bounds.x - _mask.origin.x, bounds.y - _mask.origin.y, bounds.width, bounds.height), p_text);
		}

		// Makes p_object the mouse target if the pointer is over its local rectangle (0, 0, w, h) and
		// inside the masks; drawn later means on top, so the last one found wins.
		internal static void HitArea(GUIDisplayObject p_object, float p_width, float p_height)
		{
			Vector2 local;
			if (p_object.mouseEnabled && _mask.clip.Contains(_mouse) && _state.matrix.Inverse(_mouse, out local)
				&& local.x >= 0f && local.y >= 0f && local.x < p_width && local.y < p_height)
			{
				_hit = p_object;
			}
		}

		private static Rect GroupRect(float p_width, float p_height)
		{
			Rect bounds = _state.matrix.Bounds(p_width, p_height);
			return new Rect(bounds.x - _mask.origin.x, bounds.y - _mask.origin.y, bounds.width, bounds.height);
		}
		#endregion
	}
}
