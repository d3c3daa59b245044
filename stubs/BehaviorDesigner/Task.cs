// Stand-in for the behaviour-tree library's tasks (BehaviorDesigner.Runtime.Tasks): Task, the base of every node of a tree,
// with the calls the tree makes on it (OnAwake once, then OnStart, OnUpdate each tick until it stops answering Running,
// OnEnd), and the two kinds of leaf, Action and Conditional.
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    public abstract class Task
    {
        Behavior owner;
        int id = -1;
        string friendlyName = "";

        internal bool awoken;
        internal bool started;

        /// <summary>The object of the tree that runs this task.</summary>
        public GameObject gameObject
        {
            get { return owner != null ? owner.gameObject : null; }
        }

        public string FriendlyName
        {
            get { return string.IsNullOrEmpty(friendlyName) ? GetType().Name : friendlyName; }
            set { friendlyName = value; }
        }

        internal void Attach(Behavior behavior, int index)
        {
            owner = behavior;
            id = index;
        }

        /// <summary>Called once, when the tree is first made ready.</summary>
        public virtual void OnAwake()
        {
        }

        /// <summary>Called each time the task begins to run.</summary>
        public virtual void OnStart()
        {
        }

        /// <summary>Called each tick while the task runs; anything but Running ends it.</summary>
        public virtual TaskStatus OnUpdate()
        {
            return TaskStatus.Success;
        }

        /// <summary>Called when the task stops running (it ended, or the tree was stopped).</summary>
        public virtual void OnEnd()
        {
        }

        /// <summary>Called on every task when the whole tree has finished.</summary>
        public virtual void OnBehaviorComplete()
        {
        }

        public override string ToString()
        {
            return FriendlyName + " (" + id + ")";
        }
    }

    /// <summary>A leaf that does something.</summary>
    public abstract class Action : Task
    {
    }

    /// <summary>A leaf that checks something: Success when it holds, Failure otherwise.</summary>
    public abstract class Conditional : Task
    {
    }
}
