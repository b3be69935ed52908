// Stand-in for the Unity engine's immediate-mode GUI (UnityEngine.GUI), written for this project:
// nothing is rendered; each draw call is recorded in GUI.drawn in screen pixels (top-left origin),
// after the groups' offsets and clipping, with the alpha of GUI.color. The frame loop clears drawn
// before the OnGUI pass.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIDrawn
	{
		// The texture's name, or the label's text.
		public string what;
		public Rect rect;
		public float alpha;
	}

	public static class GUI
	{
		public static readonly List<GUIDrawn> drawn = new List<GUIDrawn>();

		private static Color _color = Color.white;
		// Screen rectangles of the open groups, innermost last.
		private static readonly List<Rect> _groups = new List<Rect>();

		public static Color color
		{
			get { return _color; }
			set { _color = value; }
		}

		public static void DrawTexture(Rect p_position, Texture p_image)
		{
			if (p_image != null)
			{
				Record(p_image.name, p_position);
			}
		}

		public static void DrawTextureWithTexCoords(Rect p_position, Texture p_image, Rect p_texCoords)
		{
			if (p_image != null)
			{
				Record(p_image.name, p_position);
			}
		}

		public static void Label(Rect p_position, string p_text)
		{
			Record(p_text, p_position);
		}

		// Later rectangles are relative to the group's corner and clipped to it, until EndGroup.
		public static void BeginGroup(Rect p_position)
		{
			_groups.Add(Clip(Offset(p_position)));
		}

		public static void EndGroup()
		{
			if (_groups.Count > 0)
			{
				_groups.RemoveAt(_groups.Count - 1);
			}
		}

		private static Rect Offset(Rect p_rect)
		{
			if (_groups.Count == 0)
			{
				return p_rect;
			}
			Rect group = _groups[_groups.Count - 1];
			return new Rect(p_rect.x + group.x, p_rect.y + group.y, p_rect.width, p_rect.height);
		}

		private static Rect Clip(Rect p_rect)
		{
			if (_groups.Count == 0)
			{
				return p_rect;
			}
			Rect group = _groups[_groups.Count - 1];
			float xMin = Mathf.Max(p_rect.xMin, group.xMin);
			float yMin = Mathf.Max(p_rect.yMin, group.yMin);
			float xMax = Mathf.Max(xMin, Mathf.Min(p_rect.xMax, group.xMax));
			float yMax = Mathf.Max(yMin, Mathf.Min(p_rect.yMax, group.yMax));
			return Rect.MinMaxRect(xMin, yMin, xMax, yMax);
		}

		// What a group clips away entirely is not recorded.
		private static void Record(string p_what, Rect p_position)
		{
			Rect rect = Clip(Offset(p_position));
			if (_groups.Count > 0 && (rect.width <= 0f || rect.height <= 0f))
			{
				return;
			}
			GUIDrawn item = new GUIDrawn();
			item.what = p_what;
			item.rect = rect;
			item.alpha = Mathf.Clamp(_color.a, 0f, 1f);
			drawn.Add(item);
		}
	}
}
