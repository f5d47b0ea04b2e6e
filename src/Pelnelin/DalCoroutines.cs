/*
 * Builds Unity coroutine enumerators that drive per-frame callbacks or delay an action; the caller
 * must run them, for example with StartCoroutine. The animation loops pass a normalized time, the
 * elapsed fraction of the duration, and end as soon as the callback returns false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Pelnelin
{
	public static class DalCoroutines
	{
		/*
         * normalizedTime = 0.0 <=> 1.0
         * Return False to stop
         */
		public delegate bool AnimationLoop(float normalizedTime);

		/// <summary>
		/// loopCounter is the number of completed cycles, starting at 0; this loop runs until the
		/// callback returns false.
		/// </summary>
		public delegate bool AnimationLoopRepeat(float normalizedTime, int loopCounter);

		public delegate bool Loop();

		public static IEnumerator PlayAnimationLoopRepeat(float duration, AnimationLoopRepeat loop)
		{
			float timer = 0.0f;
			int counter = 0;
			while (true)
			{
				while (timer < duration)
				{
					if (!loop(timer / duration, counter))
					{
						yield break;
					}
					yield return null;
					timer += Time.deltaTime;
				}
				counter++;
				// Carries the overshoot into the next cycle: with duration 1 and timer 1.02, the
				// next cycle starts at 0.02 with the counter at 1.
				timer -= duration;
			}
		}

		/*
         * Return False to stop
         */
		public static IEnumerator PlayAnimationLoop(float duration, AnimationLoop loop)
		{
			float timer = 0.0f;
			while (timer <= duration)
			{
				if (!loop(timer / duration))
					yield break;

				yield return null;
				timer += Time.deltaTime;
			}
			// The final call with exactly 1 puts the last frame on the end state even when the
			// last time step skipped past the duration; its return value is ignored.
			loop(1f);
		}

		public static IEnumerator PlayUpdateLoop(MonoBehaviour owner, Loop loop)
		{
			// Unity's overloaded null check ends this loop once the owner is destroyed or
			// disabled.
			while (owner != null && owner.enabled)
			{
				if (!loop())
					yield break;

				yield return null;
			}
		}

		public static IEnumerator CallDelayedRealTime(float delayRealTime, System.Action func)
		{
			// Uses unscaled time, so this still fires while Time.timeScale is 0, unlike
			// CallDelayed.
			yield return new WaitForSecondsRealtime(delayRealTime);
			func();
		}


		public static IEnumerator CallDelayed(float delay, System.Action func)
		{
			yield return new WaitForSeconds(delay);
			func();
		}

		public static IEnumerator CallDelayedNextFixed(System.Action func)
		{
			yield return new WaitForFixedUpdate();
			func();
		}

		public static IEnumerator WaitFixed(float duration)
		{
            WaitForFixedUpdate wait = new WaitForFixedUpdate();
			// Counts physics steps: a duration of 0.1 with a fixedDeltaTime of 0.02 waits five
			// fixed updates.
			for (float timer = 0; timer < duration; timer += Time.fixedDeltaTime)
			{
				yield return wait;
			}
		}
	}
}
