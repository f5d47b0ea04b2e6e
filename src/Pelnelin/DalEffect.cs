/*
 * Loops a timer over cycleDuration and each frame passes UpdateEffect the normalized time and its
 * curve value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Pelnelin
{
	public abstract class DalEffect : MonoBehaviour
    {
        public float cycleDuration = 1.0f;
        public AnimationCurve animationCurve;

        public abstract void UpdateEffect(float nt, float curveVal);
		IEnumerator Start()
		{
			float timer = 0;
			// Ends when destroyed or disabled; Start runs only once, so re-enabling does not
			// restart it.
			while(this != null && this.enabled)
			{
				timer += Time.deltaTime;
				if(timer > cycleDuration)
					timer -= cycleDuration;
				
				var nT = timer / cycleDuration;
				UpdateEffect(nT, animationCurve.Evaluate(nT));
				yield return null;
			}
		}
    }
}
