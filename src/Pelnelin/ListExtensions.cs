/*
 * List helpers for reading and removing the last element and for making a shallow
 * element-by-element copy.
 */
using System.Collections.Generic;

namespace Pelnelin
{
    public static class ListExtensions
    {
        public static T Last<T>(this List<T> list)
        {
            // Throws on an empty list, since index -1 is out of range.
            return list[list.Count - 1];
        }
        public static void RemoveLast<T>(this List<T> list)
        {
            list.RemoveAt(list.Count - 1);
        }
        public static List<T> Copy<T>(this List<T> list)
        {
            var res = new List<T>();
            for (int i = 0; i < list.Count; i++)
            {
                res.Add(list[i]);
            }
            return res;
        }
    }
}
