/*
 * Global typed events. Each concrete subclass T gets one lazily created component, attached to a
 * shared persistent DalEventContainer object, and that component holds its listener lists.
 * Listeners are either plain actions, run at once on Fire, or coroutine factories whose
 * enumerators are started on the container. Both kinds are kept in parallel lists sorted by
 * descending order value and fired from the back, so lower orders run first. WaitForEvent and
 * WaitAll are yield instructions that let a coroutine wait for the next firing or for several
 * routines to finish.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Pelnelin
{
	/// <summary>
	/// T must be the subclass itself, so AddComponent&lt;T&gt; in Instance creates the concrete
	/// event type.
	/// </summary>
	public abstract class DalEvent<T> : MonoBehaviour where T : DalEvent<T>
	{
		/// <summary>
		/// Yield instruction that completes on the first Fire after it is built: it subscribes in
		/// its constructor and unsubscribes itself when called.
		/// </summary>
		public class WaitForEvent : CustomYieldInstruction
		{
			bool wait = true;

			public WaitForEvent()
			{
				Register(OnEventHappened);
			}

			public void OnEventHappened()
			{
				Unregister(OnEventHappened);
				wait = false;
			}

			public override bool keepWaiting
			{
				get
				{
					return wait;
				}
			}
		}

		static DalEvent<T> instance;

		/// <summary>
		/// The first access also creates the container, so any Register or Fire call makes both
		/// exist.
		/// </summary>
		static DalEvent<T> Instance
		{
			get
			{
				if (instance == null)
				{
					instance = DalEventContainer.Instance.gameObject.AddComponent<T>();
				}
				return instance;
			}
		}

		public delegate IEnumerator EventHandler();

		/// <summary>
		/// Parallel lists: entry i of the orders list is the order value of handler i, and every
		/// insert or remove must touch both.
		/// </summary>
		List<EventHandler> coroutineListeners = new List<EventHandler>();
		List<int> coroutineListenersOrders = new List<int>();

		List<Action> actionListeners = new List<Action>();
		List<int> actionOrders = new List<int>();

		protected DalEvent()
		{
		}

		public static void Fire()
		{
			// Actions all run before any coroutine listener starts. Iterating backward runs the
			// lowest order first and lets a handler unregister itself mid-loop without skipping
			// others, as WaitForEvent does.
			for (int i = Instance.actionListeners.Count - 1; i >= 0; i--)
				Instance.actionListeners[i]();

			for (int i = Instance.coroutineListeners.Count - 1; i >= 0; i--)
			{
				// Started on the container rather than the caller, so the routines outlive the
				// firing object and keep running across scene loads.
				DalEventContainer.Instance.StartCoroutine(Instance.coroutineListeners[i]());
			}
		}

		/// <summary>
		/// Enumerator a caller yields on to wait until the coroutine listeners finish: all at once
		/// through WaitAll, or one after another when oneByOne is true. With no coroutine
		/// listeners, WaitAll's counter stays 0 and the wait ends at once.
		/// </summary>
		public static IEnumerator FireAndWait(bool oneByOne = false)
		{
			for (int i = Instance.actionListeners.Count - 1; i >= 0; i--)
				Instance.actionListeners[i]();

			if (!oneByOne)
			{
				var wait = new WaitAll(DalEventContainer.Instance);
				for (int i = Instance.coroutineListeners.Count - 1; i >= 0; i--)
				{
					wait.Add(Instance.coroutineListeners[i]());
				}
				yield return wait;
			}
			else
			{
				for (int i = Instance.coroutineListeners.Count - 1; i >= 0; i--)
				{
					yield return Instance.coroutineListeners[i]();
				}
			}
		}

		public static void RegisterCoroutine(EventHandler handler, int order = 0)
		{
			for (int i = 0; i < Instance.coroutineListeners.Count; i++)
			{
				int lorder = Instance.coroutineListenersOrders[i];

				// Inserts before the first entry whose order is not greater, keeping the list
				// descending. Example: registering A(0), B(5), then C(0) gives [B, C, A], so Fire
				// runs A, C, B: lower orders first, and equal orders in registration order.
				if (order >= lorder)
				{
					Instance.coroutineListeners.Insert(i, handler);
					Instance.coroutineListenersOrders.Insert(i, order);
					return;
				}
			}

			// Reached when the list is empty or every existing order is greater than the new one.
			Instance.coroutineListeners.Add(handler);
			Instance.coroutineListenersOrders.Add(order);
		}

		public static void Register(Action handler, int order = 0)
		{
			for (int i = 0; i < Instance.actionListeners.Count; i++)
			{
				int lorder = Instance.actionOrders[i];

				if (order >= lorder)
				{
					Instance.actionListeners.Insert(i, handler);
					Instance.actionOrders.Insert(i, order);
					return;
				}
			}

			Instance.actionListeners.Add(handler);
			Instance.actionOrders.Add(order);
		}

		public static void UnregisterCoroutine(EventHandler handler)
		{
			// Returns early when no event component exists yet, so unregistering never creates the
			// container.
			if (instance == null)
				return;

			for (int i = 0; i < Instance.coroutineListeners.Count; i++)
			{
				// Delegate equality compares target and method, so a fresh delegate of the same
				// method matches; only the first match is removed, leaving any duplicate
				// registration in place.
				if (Instance.coroutineListeners[i] == handler)
				{
					Instance.coroutineListeners.RemoveAt(i);
					Instance.coroutineListenersOrders.RemoveAt(i);
					return;
				}
			}
		}

		public static void Unregister(Action handler)
		{
			if (instance == null)
				return;

			for (int i = 0; i < Instance.actionListeners.Count; i++)
			{
				if (Instance.actionListeners[i] == handler)
				{
					Instance.actionListeners.RemoveAt(i);
					Instance.actionOrders.RemoveAt(i);
					return;
				}
			}
		}
	}

	/// <summary>
	/// Same design as the parameterless event, except every handler and Fire call passes a value of
	/// type P.
	/// </summary>
	public abstract class DalEvent<T, P> : MonoBehaviour where T : DalEvent<T, P>
	{
		public class WaitForEvent : CustomYieldInstruction
		{
			bool wait = true;
			/// <summary>
			/// Holds the value from the firing that ended the wait; it stays default(P) until then.
			/// </summary>
			public P parameter;

			public WaitForEvent()
			{
				Register(OnEventHappened);
			}

			public void OnEventHappened(P p)
			{
				Unregister(OnEventHappened);
				parameter = p;
				wait = false;
			}

			public override bool keepWaiting
			{
				get
				{
					return wait;
				}
			}
		}

		static DalEvent<T, P> instance;

		static DalEvent<T, P> Instance
		{
			get
			{
				if (instance == null)
				{
					instance = DalEventContainer.Instance.gameObject.AddComponent<T>();
				}
				return instance;
			}
		}

		public delegate IEnumerator EventHandler(P parameter);

		List<EventHandler> coroutineListeners = new List<EventHandler>();
		List<int> coroutineListenersOrders = new List<int>();

		List<Action<P>> actionListeners = new List<Action<P>>();
		List<int> actionOrders = new List<int>();

		protected DalEvent()
		{
		}

		public static void Fire(P parameter)
		{
			for (int i = Instance.actionListeners.Count - 1; i >= 0; i--)
				Instance.actionListeners[i](parameter);

			for (int i = Instance.coroutineListeners.Count - 1; i >= 0; i--)
			{
				DalEventContainer.Instance.StartCoroutine(Instance.coroutineListeners[i](parameter));
			}
		}

		/// <summary>
		/// Same flow as the parameterless FireAndWait, with the parameter handed to every action
		/// and coroutine listener.
		/// </summary>
		public static IEnumerator FireAndWait(P parameter, bool oneByOne = false)
		{
			for (int i = Instance.actionListeners.Count - 1; i >= 0; i--)
				Instance.actionListeners[i](parameter);

			if (!oneByOne)
			{
				var wait = new WaitAll(DalEventContainer.Instance);
				for (int i = Instance.coroutineListeners.Count - 1; i >= 0; i--)
				{
					wait.Add(Instance.coroutineListeners[i](parameter));
				}
				yield return wait;
			}
			else
			{
				for (int i = Instance.coroutineListeners.Count - 1; i >= 0; i--)
				{
					yield return Instance.coroutineListeners[i](parameter);
				}
			}
		}

		public static void RegisterCoroutine(EventHandler handler, int order = 0)
		{
			for (int i = 0; i < Instance.coroutineListeners.Count; i++)
			{
				int lorder = Instance.coroutineListenersOrders[i];

				if (order >= lorder)
				{
					Instance.coroutineListeners.Insert(i, handler);
					Instance.coroutineListenersOrders.Insert(i, order);
					return;
				}
			}

			Instance.coroutineListeners.Add(handler);
			Instance.coroutineListenersOrders.Add(order);
		}

		public static void Register(Action<P> handler, int order = 0)
		{
			for (int i = 0; i < Instance.actionListeners.Count; i++)
			{
				int lorder = Instance.actionOrders[i];

				if (order >= lorder)
				{
					Instance.actionListeners.Insert(i, handler);
					Instance.actionOrders.Insert(i, order);
					return;
				}
			}

			Instance.actionListeners.Add(handler);
			Instance.actionOrders.Add(order);
		}



		public static void UnregisterCoroutine(EventHandler handler)
		{
			if (instance == null)
				return;

			for (int i = 0; i < Instance.coroutineListeners.Count; i++)
			{
				if (Instance.coroutineListeners[i] == handler)
				{
					Instance.coroutineListeners.RemoveAt(i);
					Instance.coroutineListenersOrders.RemoveAt(i);
					return;
				}
			}
		}

		public static void Unregister(Action<P> handler)
		{
			if (instance == null)
				return;

			for (int i = 0; i < Instance.actionListeners.Count; i++)
			{
				if (Instance.actionListeners[i] == handler)
				{
					Instance.actionListeners.RemoveAt(i);
					Instance.actionOrders.RemoveAt(i);
					return;
				}
			}
		}
	}


	/// <summary>
	/// Lazily created host object for all event components and for the coroutines they start.
	/// </summary>
	public class DalEventContainer : MonoBehaviour
	{
		private static DalEventContainer instance;

		public static DalEventContainer Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new GameObject("DalEventContainer").AddComponent<DalEventContainer>();
				}
				return instance;
			}
		}

		/// <summary>
		/// AddComponent runs Awake immediately, so the object is kept across scene loads as soon as
		/// the instance exists.
		/// </summary>
		void Awake()
		{
			DontDestroyOnLoad(this.gameObject);
		}
	}

	/// <summary>
	/// Yield instruction that keeps waiting until every routine passed to Add has finished; Add
	/// returns this so calls can be chained.
	/// </summary>
	public class WaitAll : CustomYieldInstruction
	{
		int counter = 0;
		MonoBehaviour owner;

		public WaitAll(MonoBehaviour owner)
		{
			this.owner = owner;
		}

		public WaitAll Add(IEnumerator routine)
		{
			// StartCoroutine runs Track up to its first yield before returning, so the counter
			// already includes this routine when Add returns.
			owner.StartCoroutine(Track(routine));
			return this;
		}

		IEnumerator Track(IEnumerator routine)
		{
			counter++;
			yield return routine;
			// Decremented after the nested routine completes; the wait ends when the count is back
			// to 0.
			counter--;
		}

		public override bool keepWaiting
		{
			get
			{
				return counter != 0;
			}
		}
	}
}
