/*
 * Reads a canvas's size from the sizeDelta of its RectTransform.
 */
using UnityEngine;

namespace Pelnelin
{
	public static class CanvasExtentions
	{
        public static Vector2 DalSizeDelta(this Canvas c)
        {
            return (c.transform as RectTransform).sizeDelta;
        }
	}
}
