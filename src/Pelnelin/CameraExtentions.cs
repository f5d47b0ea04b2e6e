/*
 * Extension methods giving a camera's world-space view corners and size from its viewport corners.
 */
using UnityEngine;

namespace Pelnelin
{
	public static class CameraExtentions
	{
        public static Vector2 DalTopRight(this Camera c)
        {
            // Viewport (1,1) is top-right; returning Vector2 drops the world z.
            return c.ViewportToWorldPoint(Vector3.one);
        }

        public static Vector2 DalBottomLeft(this Camera c)
        {
            return c.ViewportToWorldPoint(Vector3.zero);
        }

        public static Vector2 DalSize(this Camera c)
        {
            return c.DalTopRight() - c.DalBottomLeft();
        }
    }
}
