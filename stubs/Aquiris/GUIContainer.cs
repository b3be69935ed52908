// Working replacement for the studio framework's GUI container (com.aquiris.gui.GUIContainer and
// RectGuide), written from this project's callers: draws its children in order, the last on top, and
// with hasMask clips them to the rectangle (0, 0, maskSize) of its own space.
using System.Collections.Generic;
using UnityEngine;

namespace com.aquiris.gui
{
	// Nine-slice guide; src/ only passes it through (RolloverButton.sliceGuide), so it carries nothing.
	public class RectGuide
	{
	}

	public class GUIContainer : GUIDisplayObject
	{
		private readonly List<GUIDisplayObject> _children = new List<GUIDisplayObject>();

		public bool hasMask;
		public Vector2 maskSize;

		public virtual RectGuide sliceGuide { get; set; }

		#region Children
		public void AddChild(GUIDisplayObject p_child)
		{
			if (p_child.parent != null)
			{
				p_child.parent.RemoveChild(p_child);
			}
			_children.Add(p_child);
			p_child.parent = this;
		}

		public void RemoveChild(GUIDisplayObject p_child)
		{
			if (_children.Remove(p_child))
			{
				p_child.parent = null;
			}
		}
		#endregion

		// Until a size is set, the box around the children at their places and scales.
		internal override Vector2 naturalSize
		{
			get
			{
				Vector2 result = Vector2.zero;
				foreach (GUIDisplayObject child in _children)
				{
					Vector2 pivot = child.pivot;
					result.x = Mathf.Max(result.x, child.x + (child.width - pivot.x) * child.scale.x);
					result.y = Mathf.Max(result.y, child.y + (child.height - pivot.y) * child.scale.y);
				}
				return result;
			}
		}

		protected override void Draw()
		{
			if (hasMask)
			{
				GUIStage.BeginMask(maskSize);
			}
			try
			{
				foreach (GUIDisplayObject child in _children.ToArray())
				{
					child.Render();
				}
			}
			finally
			{
				if (hasMask)
				{
					GUIStage.EndMask();
				}
			}
		}
	}
}
