// Working replacement for the studio framework's GUI images (com.aquiris.gui.GUISprite, GUIBitmap and
// BitmapScaleMode), written from this project's callers: a sprite is a container that draws its
// texture under its children, sized by the texture unless a size is set.
using UnityEngine;

namespace com.aquiris.gui
{
	public enum BitmapScaleMode
	{
		// The texture (from v up) is stretched over the bitmap's size.
		Scale,
		// The texture keeps its pixel size; the bitmap's size cuts a window of it starting at v.
		NoScale
	}

	public class GUISprite : GUIContainer
	{
		public Texture2D texture;

		public GUISprite()
		{
		}

		public GUISprite(Texture2D p_texture)
		{
			texture = p_texture;
		}

		internal override Vector2 naturalSize
		{
			get { return texture != null ? new Vector2(texture.width, texture.height) : Vector2.zero; }
		}

		// The texture, then this sprite as a mouse target (also at alpha 0), then the children above it.
		protected override void Draw()
		{
			DrawImage();
			GUIStage.HitArea(this, width, height);
			base.Draw();
		}

		internal virtual void DrawImage()
		{
			GUIStage.DrawTexture(texture, width, height);
		}
	}

	public class GUIBitmap : GUISprite
	{
		public BitmapScaleMode scaleMode;
		// Bottom edge of the part of the texture shown, in texture coordinates (0 bottom, 1 top).
		public float v;

		public GUIBitmap(Texture2D p_texture) : base(p_texture)
		{
		}

		internal override void DrawImage()
		{
			if (texture == null)
			{
				return;
			}
			Rect coords;
			if (scaleMode == BitmapScaleMode.NoScale && texture.width > 0 && texture.height > 0)
			{
				coords = new Rect(0f, v, width / texture.width, height / texture.height);
			}
			else
			{
				coords = new Rect(0f, v, 1f, 1f - v);
			}
			GUIStage.DrawTexture(texture, width, height, coords);
		}
	}
}
