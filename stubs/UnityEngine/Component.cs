// Stand-in for Unity's Component, Behaviour, MonoBehaviour and Coroutine (the engine is not on this
// machine). Coroutines run to their first yield at once and resume once a frame after Update; they
// wait on null, WaitForSeconds (scaled time), WaitForFixedUpdate, a CustomYieldInstruction or a
// nested IEnumerator (run to its end), or another Coroutine. They end when their GameObject is
// deactivated or destroyed, or when stopped; disabling the behaviour alone does not stop them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        /// <summary>
        /// Any tag string is compared as it stands in this stub, while Unity reports an error for a
        /// tag that is not defined in the project.
        /// </summary>
        public bool CompareTag(string tag) => gameObject.tag == tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                Engine.Refresh(this);
            }
        }

        public bool isActiveAndEnabled => isEnabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enableSent;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
                throw new NullReferenceException("routine is null");
            if (!Engine.IsLive(this))
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            coroutines.Add(co);
            Coroutine.all.Add(co);
            co.Step();
            return co;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.owner == this)
                routine.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
                co.Stop();
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { Frame, Seconds, FixedUpdate, Coroutine }

        internal static readonly List<Coroutine> all = new List<Coroutine>();

        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        readonly List<Coroutine> waiters = new List<Coroutine>();
        bool done;
        Wait wait;
        int frame, fixedStep;
        double until;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal void Stop()
        {
            done = true;
            owner.coroutines.Remove(this);
        }

        /// <summary>Runs until the next yield that waits, or to the end.</summary>
        internal void Step()
        {
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (done)
                    return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0)
                        Finish();
                    continue;
                }
                frame = Time.frameCount;
                switch (top.Current)
                {
                    case WaitForSeconds w:
                        wait = Wait.Seconds;
                        until = Time.now + w.seconds;
                        return;
                    case WaitForFixedUpdate _:
                        wait = Wait.FixedUpdate;
                        fixedStep = Time.fixedStepCount;
                        return;
                    case Coroutine other:
                        if (other.done)
                            continue;
                        wait = Wait.Coroutine;
                        other.waiters.Add(this);
                        return;
                    case IEnumerator nested:
                        stack.Push(nested);
                        continue;
                    default:
                        wait = Wait.Frame;
                        return;
                }
            }
        }

        void Finish()
        {
            Stop();
            foreach (Coroutine waiter in waiters)
                if (!waiter.done)
                    waiter.Step();
        }

        /// <summary>Resumes, in start order, the coroutines whose wait of this kind is over.</summary>
        internal static void Resume(bool fixedStepPhase)
        {
            foreach (Coroutine co in all.ToArray())
            {
                if (co.done)
                    continue;
                bool ready = fixedStepPhase
                    ? co.wait == Wait.FixedUpdate && co.fixedStep < Time.fixedStepCount
                    : (co.wait == Wait.Frame && co.frame < Time.frameCount)
                      || (co.wait == Wait.Seconds && co.frame < Time.frameCount && Time.now + 1e-6 >= co.until);
                if (ready)
                    co.Step();
            }
            all.RemoveAll(co => co.done);
        }
    }
}
