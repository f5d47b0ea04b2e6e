/*
 * Sets the world rotation to a Z-only angle, interpolated linearly from startRotZ to endRotZ by
 * the curve value; by default the end is one full turn.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Pelnelin
{
	public class DalRotationEffect : DalEffect
	{

		public float startRotZ;
		public float endRotZ = 360f;

		public override void UpdateEffect(float nt, float curveVal)
		{
			transform.rotation = Quaternion.Euler(0, 0, Mathf.Lerp(startRotZ, endRotZ, curveVal));
		}
	}
}
