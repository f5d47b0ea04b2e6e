/*
 * Casts a MonoBehaviour's transform to RectTransform; a non-UI transform makes the cast throw.
 */
using UnityEngine;

namespace Pelnelin
{
	public static class MonoExtentions
	{
        public static RectTransform GetRectTransform(this MonoBehaviour m)
        {
            return (RectTransform)m.transform;
        }
	}
}
