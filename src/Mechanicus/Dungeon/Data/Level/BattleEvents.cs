/*
 * Holds the hooks that run at battle start and plays them as a coroutine.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;
using System;
using System.Collections;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Level
{
    public class BattleEvents
    {
        public Func<ITask> onStart;

        public IEnumerator OnStart(Func<ITask, IEnumerator> execute)
        {
            if (onStart == null)
            {
                yield break;
            }

            // Subscribers are invoked in subscription order. Each returned task is passed to
            // execute, and the resulting enumerator is yielded in turn. With no subscribers,
            // nothing is yielded.
            foreach (Delegate ev in onStart.GetInvocationList())
            {
                yield return execute((ITask)ev.DynamicInvoke());
            }
        }
    }
}
