using UnityEngine;

namespace Pelnelin
{
	public static class DalMath
	{
		/// <summary>
		/// The point of segment a-b nearest to point; a when a and b coincide.
		/// </summary>
		public static Vector2 GetClosestPointOnLineSegment(Vector2 point, Vector2 a, Vector2 b)
		{
			Vector2 ab = b - a;
			float sqrLength = ab.sqrMagnitude;
			if (sqrLength == 0)
				return a;

			float t = Mathf.Clamp01(Vector2.Dot(point - a, ab) / sqrLength);
			return a + ab * t;
		}
	}
}
