/*
 * Generic state machine: each registered state maps actions to target states and optional
 * callbacks, and Action follows a matching transition from currentState.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Pelnelin
{
	public class DalStateMachine<S, A>
	{

		/// <summary>
		/// Must hold a state added through AddState before Action is called, or the dictionary
		/// lookup throws.
		/// </summary>
		public S currentState;
		Dictionary<S, State> states = new Dictionary<S, State>();
		class State
		{
			public Dictionary<A, S> actions = new Dictionary<A, S>();
			public Dictionary<A, TransitionCallback> transitionCallbacks = new Dictionary<A, TransitionCallback>();
		}

		public void AddState(S s)
		{
            states.Add(s, new State());
		}

		public delegate void TransitionCallback(S from, S to);
		public void AddTransition(S fromState, S toState, A action, TransitionCallback OnTransition = null)
		{
			// Throws for an unregistered fromState or when the same action is added twice from one
			// state.
			states[fromState].actions.Add(action, toState);
			states[fromState].transitionCallbacks.Add(action, OnTransition);
		}

        /// <summary>
        /// Returns whether this transition was successfull or not
        /// </summary>
		public bool Action(A action)
		{
			S newState;
            if (states[currentState].actions.TryGetValue(action, out newState))
            {
                // The callback runs before currentState changes, so inside it currentState still
                // equals the from state.
                if (states[currentState].transitionCallbacks[action] != null)
                {
                    states[currentState].transitionCallbacks[action](currentState, newState);
                }

                currentState = newState;
                return true;
            }
            return false;
		}
	}
}
