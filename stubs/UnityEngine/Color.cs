// Stand-in for the Unity engine's Color (UnityEngine), written for this project: an RGBA color with float channels, usually 0..1.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float p_r, float p_g, float p_b, float p_a)
		{
			r = p_r;
			g = p_g;
			b = p_b;
			a = p_a;
		}

		public Color(float p_r, float p_g, float p_b)
		{
			r = p_r;
			g = p_g;
			b = p_b;
			a = 1f;
		}

		public static Color white => new Color(1f, 1f, 1f, 1f);
		public static Color black => new Color(0f, 0f, 0f, 1f);
		public static Color red => new Color(1f, 0f, 0f, 1f);
		public static Color green => new Color(0f, 1f, 0f, 1f);
		// Unity's yellow is slightly warm rather than pure (1, 1, 0).
		public static Color yellow => new Color(1f, 0.921568632f, 0.0156862754f, 1f);
		public static Color cyan => new Color(0f, 1f, 1f, 1f);

		public float this[int p_index]
		{
			get
			{
				switch (p_index)
				{
					case 0: return r;
					case 1: return g;
					case 2: return b;
					case 3: return a;
					default: throw new IndexOutOfRangeException("Invalid Color index!");
				}
			}
			set
			{
				switch (p_index)
				{
					case 0: r = value; break;
					case 1: g = value; break;
					case 2: b = value; break;
					case 3: a = value; break;
					default: throw new IndexOutOfRangeException("Invalid Color index!");
				}
			}
		}

		// Luminance with the usual Rec. 601 weights.
		public float grayscale => 0.299f * r + 0.587f * g + 0.114f * b;

		public static Color Lerp(Color p_a, Color p_b, float p_t)
		{
			float t = Mathf.Clamp01(p_t);
			return new Color(p_a.r + (p_b.r - p_a.r) * t, p_a.g + (p_b.g - p_a.g) * t, p_a.b + (p_b.b - p_a.b) * t, p_a.a + (p_b.a - p_a.a) * t);
		}

		public static Color operator +(Color p_a, Color p_b) => new Color(p_a.r + p_b.r, p_a.g + p_b.g, p_a.b + p_b.b, p_a.a + p_b.a);
		public static Color operator -(Color p_a, Color p_b) => new Color(p_a.r - p_b.r, p_a.g - p_b.g, p_a.b - p_b.b, p_a.a - p_b.a);
		public static Color operator *(Color p_a, Color p_b) => new Color(p_a.r * p_b.r, p_a.g * p_b.g, p_a.b * p_b.b, p_a.a * p_b.a);
		public static Color operator *(Color p_a, float p_f) => new Color(p_a.r * p_f, p_a.g * p_f, p_a.b * p_f, p_a.a * p_f);
		public static Color operator *(float p_f, Color p_a) => new Color(p_a.r * p_f, p_a.g * p_f, p_a.b * p_f, p_a.a * p_f);
		public static Color operator /(Color p_a, float p_f) => new Color(p_a.r / p_f, p_a.g / p_f, p_a.b / p_f, p_a.a / p_f);

		// Approximate equality over all four channels, like the vectors'.
		public static bool operator ==(Color p_a, Color p_b)
		{
			float dr = p_a.r - p_b.r;
			float dg = p_a.g - p_b.g;
			float db = p_a.b - p_b.b;
			float da = p_a.a - p_b.a;
			return dr * dr + dg * dg + db * db + da * da < 9.99999944E-11f;
		}

		public static bool operator !=(Color p_a, Color p_b) => !(p_a == p_b);

		public override bool Equals(object p_other)
		{
			if (!(p_other is Color))
			{
				return false;
			}
			Color other = (Color)p_other;
			return r.Equals(other.r) && g.Equals(other.g) && b.Equals(other.b) && a.Equals(other.a);
		}

		public override int GetHashCode() => HashCode.Combine(r, g, b, a);

		public override string ToString() => ToString("F3");

		public string ToString(string p_format)
		{
			return "RGBA(" + r.ToString(p_format, CultureInfo.InvariantCulture) + ", " + g.ToString(p_format, CultureInfo.InvariantCulture) + ", " + b.ToString(p_format, CultureInfo.InvariantCulture) + ", " + a.ToString(p_format, CultureInfo.InvariantCulture) + ")";
		}
	}
}
