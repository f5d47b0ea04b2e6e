/*
 * Extension that returns the colour with its alpha replaced; Color is a struct, so the caller's
 * value is unchanged.
 */
using UnityEngine;


namespace Pelnelin
{
	public static class DalColor
	{
		public static Color ChangeAlpha(this Color src, float alpha)
		{
			Color newColor = src;
			newColor.a = alpha;
			return newColor;
		}
	}
}
