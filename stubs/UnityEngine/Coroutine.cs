// Stand-in for the engine's coroutines and yield instructions (UnityEngine): a stack of enumerators resumed by the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        static readonly object nextFrame = new object();
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        readonly int startFrame;
        object waitingOn;
        float resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Owner = owner;
            Root = routine;
            MethodName = methodName;
            startFrame = Time.frameCount;
            stack.Push(routine);
        }

        internal MonoBehaviour Owner { get; }
        internal IEnumerator Root { get; }
        internal string MethodName { get; }
        internal bool Done { get; private set; }

        internal bool StartedThisFrame(bool endOfFrame)
        {
            return !endOfFrame && startFrame == Time.frameCount;
        }

        internal void Stop()
        {
            Done = true;
            EngineLoop.Finished(this);
        }

        bool Ready(bool endOfFrame)
        {
            if (waitingOn is WaitForEndOfFrame)
                return endOfFrame;
            if (endOfFrame)
                return false;
            switch (waitingOn)
            {
                case WaitForSeconds _:
                    return Time.time >= resumeAt;
                case Coroutine other:
                    return other.Done;
                case AsyncOperation operation:
                    return operation.isDone;
                default:
                    return true;
            }
        }

        internal void Advance(bool endOfFrame)
        {
            if (Done || !Ready(endOfFrame))
                return;
            waitingOn = null;
            while (!Done)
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
                if (Done)
                    return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0)
                        Stop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                waitingOn = current ?? nextFrame;
                if (current is WaitForSeconds wait)
                    resumeAt = Time.time + wait.Seconds;
                return;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }

        public override bool keepWaiting
        {
            get { return !predicate(); }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal Action Activate;
        bool activated;

        /// <summary>
        /// Here a handler added after the operation is done is never called, while Unity calls such
        /// a handler at once.
        /// </summary>
        public event Action<AsyncOperation> completed;

        public bool isDone { get; private set; }

        public float progress { get; private set; }

        internal void Loaded()
        {
            progress = 0.9f;
            Complete();
        }

        void Complete()
        {
            if (activated)
                return;
            activated = true;
            Activate?.Invoke();
            progress = 1f;
            isDone = true;
            completed?.Invoke(this);
        }
    }
}
