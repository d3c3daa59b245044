using System.Collections;
using System.Collections.Generic;

namespace Mechanicus.Dungeon.Blackbox
{
    /// <summary>
    /// A coroutine stepped by hand: each Update resumes it until it yields a wait (null, a yield
    /// instruction) or ends. Nested enumerators run in place, and a CustomYieldInstruction holds
    /// the routine while it keeps waiting.
    /// </summary>
    public class BlackboxRoutine
    {
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();

        public BlackboxRoutine()
        {
        }

        public void Update()
        {
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                if (!top.MoveNext())
                {
                    stack.Pop();
                    continue;
                }

                if (top.Current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }

                return;
            }
        }
    }
}
