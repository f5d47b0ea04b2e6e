using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Pelnelin
{
    /// <summary>
    /// Each member's Update method must provide and enumerator where each frame corrsponds to a yield.
    /// The yield order corrsponds to the order the members
    /// 
    /// loop.WaitForSeconds(1.0f) can be used to wait for some time
    /// 
    /// You can yield an enumerator that will wait on it syncronously until it is done. If you would like to do an async operation,
    ///  start it as a Coroutine on a monobehavior object
    /// </summary>
	public class DalUpdateLoop
	{
        /// <summary>
        /// Parallel lists kept in step by Add; index i in each belongs to the same member.
        /// </summary>
        List<IMember> members = new List<IMember>();
        List<Stack<IEnumerator>> memberStacks = new List<Stack<IEnumerator>>();
        List<int> orders = new List<int>();
        int nMembers = 0;

        public float DeltaTime { get; private set; }

        public interface IMember
        {
            IEnumerator Update(DalUpdateLoop loop);
        }

        public void Add(IMember member, int order = 0)
        {
            // Inserts before the first larger order, so equal orders keep insertion order; e.g.
            // orders [0,0,5] plus order 0 lands at index 2.
            int idx = 0;
            for (idx = 0; idx < nMembers; idx++)
            {
                if (order < orders[idx])
                {
                    break;
                }
            }
            members.Insert(idx, member);
            memberStacks.Insert(idx, new Stack<IEnumerator>());
            orders.Insert(idx, order);
            nMembers++;
        }

        public void Update(float deltaTime)
        {
            DeltaTime = deltaTime;

            for (int i = 0; i < nMembers; i++)
            {
                var memberStack = memberStacks[i];
                // An empty stack means the member's previous Update finished, so a fresh one is
                // started.
                if (memberStack.Count == 0)
                {
                    memberStack.Push(members[i].Update(this));
                }

                // A yielded value is run as a nested step; any non-null yield that is not an
                // IEnumerator throws on this cast.
                if (memberStack.Peek().Current != null)
                {
                    memberStack.Push((IEnumerator)memberStack.Peek().Current);
                }

                // When the top finishes, its parent or a new Update is advanced in the same frame,
                // so no frame passes idle.
                if (!memberStack.Peek().MoveNext())
                {
                    memberStack.Pop();
                    if (memberStack.Count == 0)
                    {
                        memberStack.Push(members[i].Update(this));
                    }

                    if (!memberStack.Peek().MoveNext())
                    {
                        memberStack.Pop();
                    }
                }
            }
        }

        /// <summary>
        /// Counts the loop's DeltaTime, not Unity time; e.g. 1.0 with 0.25 steps yields 5 times.
        /// </summary>
        public IEnumerator WaitForSeconds(float time)
        {
            float timer = time;
            while (timer >= 0)
            {
                yield return null;
                timer -= DeltaTime;
            }
        }

        public string DebugOrder()
        {
            string res = "";
            for (int i = 0; i < nMembers; i++)
            {
                res += members[i] + "\n";
            }
            return res;

        }

    }
}
