/*
 * Component-wise products of two Vector3s or two Vector2s, e.g. (1,2,3) times (4,5,6) gives
 * (4,10,18).
 */
using UnityEngine;

namespace Pelnelin
{
    public static class VectorExtentions
    {
        public static Vector3 ElementWiseMultip(this Vector3 vec, Vector3 other)
        {
            return new Vector3(vec.x * other.x, vec.y * other.y, vec.z * other.z);
        }
        public static Vector2 ElementWiseMultip(this Vector2 vec, Vector2 other)
        {
            return new Vector2(vec.x * other.x, vec.y * other.y);
        }
    }
}
