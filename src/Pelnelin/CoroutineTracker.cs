/*
 * Wraps one coroutine run on an owner MonoBehaviour so callers can ask whether it is running or
 * has ever started, and can stop it early. Start launches the routine inside Track, which sets the
 * flags, waits for the routine, then fires the optional callback and clears both references. Stop
 * does the same cleanup at once and fires the callback only when asked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Pelnelin
{
	public class CoroutineTracker
	{
		Coroutine coroutine;
		Action onComplete;
		public MonoBehaviour owner;

		public bool Executing { get; private set; }
		/// <summary>
		/// Set on the first run and never cleared afterwards.
		/// </summary>
		public bool CalledBefore { get; private set; }

		public CoroutineTracker(MonoBehaviour owner)
		{
			this.owner = owner;
		}

		public void Start(IEnumerator routine, System.Action onComplete = null)
		{
			coroutine = owner.StartCoroutine(Track(routine));
			this.onComplete = onComplete;
		}

		IEnumerator Track(IEnumerator routine)
		{
			CalledBefore = true;
			Executing = true;
			yield return routine;
			Executing = false;

			if (onComplete != null)
				onComplete();

			coroutine = null;
			onComplete = null;
		}

		public void Stop(bool complete = false)
		{
			// Does nothing when no tracked run is active, so repeated Stop calls do nothing.
			if (coroutine != null)
			{
				owner.StopCoroutine(coroutine);
				Executing = false;
				if (complete)
				{
					if (onComplete != null)
					{
						onComplete();
					}
				}

				coroutine = null;
				onComplete = null;
			}
		}
	}
}
