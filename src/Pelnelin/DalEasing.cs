/*
 * Eases a normalized time through one of three curves and uses the result to blend from a start to
 * an end value. GetEasingFunction turns an Ease value into a Function delegate; Interpolate
 * applies that delegate to t and scales the start-to-end difference by the result.
 */
using UnityEngine;

namespace Pelnelin
{
	/// <summary>
	/// Easing functions map normalized time t (0 to 1) to progress (0 to 1).
	/// </summary>
	public static class DalEasing
	{
		public delegate float Function(float t);

		public enum Ease
		{
			SmoothStart2,
			SmoothStop2,
			SmoothStart2Stop2
		}

		public static float SmoothStart2(float t)
		{
			return t * t;
		}

		public static float SmoothStop2(float t)
		{
			// Mirrors SmoothStart2, so the curve is fast early and slow late: t = 0.25 gives s =
			// 0.75 and 1 - 0.5625 = 0.4375.
			float s = 1 - t;
			return 1 - s * s;
		}

		/// <summary>
		/// Crossfades SmoothStart2 into SmoothStop2, which gives 3t² - 2t³.
		/// </summary>
		public static float SmoothStart2Stop2(float t)
		{
			return (1 - t) * SmoothStart2(t) + t * SmoothStop2(t);
		}

		public static Function GetEasingFunction(Ease ease)
		{
			switch (ease)
			{
				case Ease.SmoothStop2:
					return SmoothStop2;
				case Ease.SmoothStart2Stop2:
					return SmoothStart2Stop2;
				// Any value not matched above, including an out-of-range cast, falls back to
				// SmoothStart2.
				default:
					return SmoothStart2;
			}
		}

		public static float Interpolate(float start, float end, float t, Function easing)
		{
			// Example: start 2, end 6 and t 0.5 with SmoothStart2 give 2 + 4 * 0.25 = 3; t is
			// passed on without clamping.
			return start + (end - start) * easing(t);
		}
		public static Vector2 Interpolate(Vector2 start, Vector2 end, float t, Function easing)
		{
			return start + (end - start) * easing(t);
		}
		public static Vector3 Interpolate(Vector3 start, Vector3 end, float t, Function easing)
		{
			return start + (end - start) * easing(t);
		}
	}
}
