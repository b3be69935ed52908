// Working replacement for the studio framework's colour type (com.aquiris.math.XColor), written from
// this project's callers: channels 0..255, given one by one (alpha 255) or as one 0xAARRGGBB number.
using UnityEngine;

namespace com.aquiris.math
{
	public struct XColor
	{
		// Kept as floats so a tween between two colours moves smoothly.
		private float _r;
		private float _g;
		private float _b;
		private float _a;

		public XColor(int p_r, int p_g, int p_b)
		{
			_r = p_r;
			_g = p_g;
			_b = p_b;
			_a = 255;
		}

		public XColor(uint p_argb)
		{
			_a = (p_argb >> 24) & 0xFF;
			_r = (p_argb >> 16) & 0xFF;
			_g = (p_argb >> 8) & 0xFF;
			_b = p_argb & 0xFF;
		}

		internal Color ToColor()
		{
			return new Color(_r / 255f, _g / 255f, _b / 255f, _a / 255f);
		}

		internal static XColor Lerp(XColor p_from, XColor p_to, float p_ratio)
		{
			XColor result = p_from;
			result._r += (p_to._r - p_from._r) * p_ratio;
			result._g += (p_to._g - p_from._g) * p_ratio;
			result._b += (p_to._b - p_from._b) * p_ratio;
			result._a += (p_to._a - p_from._a) * p_ratio;
			return result;
		}
	}
}
