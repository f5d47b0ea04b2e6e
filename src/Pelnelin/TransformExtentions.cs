using UnityEngine;

namespace Pelnelin
{
	public static class TransformExtentions
	{
		/// <summary>
		/// Moves the world position's x and y and keeps its z.
		/// </summary>
		public static void SetXY(this Transform transform, Vector2 xy)
		{
			transform.position = new Vector3(xy.x, xy.y, transform.position.z);
		}
	}
}
