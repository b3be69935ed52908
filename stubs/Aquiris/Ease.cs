// Working replacement for the studio framework's tween easings (com.aquiris.motion.tween.transition),
// written from this project's callers: each maps the elapsed ratio 0..1 to the progress ratio.

namespace com.aquiris.motion.tween.transition
{
	public delegate float EaseFunction(float p_ratio);

	public static class LinearEase
	{
		public static float Ease(float p_ratio)
		{
			return p_ratio;
		}
	}

	public static class CubicEase
	{
		public static float In(float p_ratio)
		{
			return p_ratio * p_ratio * p_ratio;
		}

		public static float Out(float p_ratio)
		{
			float t = p_ratio - 1f;
			return t * t * t + 1f;
		}

		// Overshoots the end by about 10% before settling on it.
		public static float OutBack(float p_ratio)
		{
			const float S = 1.70158f;
			float t = p_ratio - 1f;
			return t * t * ((S + 1f) * t + S) + 1f;
		}
	}
}
