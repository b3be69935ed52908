// Working replacement for the studio framework's GUI text (com.aquiris.gui.GUITextField,
// TextFieldAutoSize and TextFieldAligment), written from this project's callers. Nothing is rendered,
// so the text's size is estimated from the font's point size, read from the "_NN" end of its name
// (the game's fonts are named like "DieppeBold Oblique_13"), 16 when there is none.
using UnityEngine;
using com.aquiris.math;

namespace com.aquiris.gui
{
	public enum TextFieldAutoSize
	{
		// Width and height as set.
		NONE,
		// Height follows the text; width as set.
		AutoSize,
		// Width and height follow the text.
		BOTH
	}

	public enum TextFieldAligment
	{
		Left,
		Center
	}

	public class GUITextField : GUIDisplayObject
	{
		public string text = "";
		public Font font;
		public XColor color = new XColor(255, 255, 255);
		public TextFieldAutoSize autoSize;
		public TextFieldAligment aligment;
		public bool singleLine;

		public GUITextField()
		{
		}

		// The first argument names the field, which nothing reads; the second is its text.
		public GUITextField(string p_name, string p_text)
		{
			text = p_text;
		}

		public override float width
		{
			get { return autoSize == TextFieldAutoSize.BOTH ? naturalSize.x : base.width; }
			set { base.width = value; }
		}

		public override float height
		{
			get { return autoSize != TextFieldAutoSize.NONE ? naturalSize.y : base.height; }
			set { base.height = value; }
		}

		internal override Vector2 naturalSize
		{
			get
			{
				string[] lines = (text ?? "").Split('\n');
				int longest = 0;
				foreach (string line in lines)
				{
					longest = Mathf.Max(longest, line.Length);
				}
				float points = fontSize;
				return new Vector2(longest * points * 0.55f, (singleLine ? 1 : lines.Length) * points * 1.25f);
			}
		}

		private float fontSize
		{
			get
			{
				int size;
				string name = font != null ? font.name : null;
				int index = name != null ? name.LastIndexOf('_') : -1;
				if (index >= 0 && int.TryParse(name.Substring(index + 1), out size) && size > 0)
				{
					return size;
				}
				return 16f;
			}
		}

		protected override void Draw()
		{
			Vector2 textSize = naturalSize;
			float left = aligment == TextFieldAligment.Center ? (width - textSize.x) * 0.5f : 0f;
			GUIStage.DrawLabel(text, color.ToColor(), new Rect(left, 0f, textSize.x, textSize.y));
			GUIStage.HitArea(this, width, height);
		}
	}
}
