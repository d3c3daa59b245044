// Stand-in for the behaviour-tree library's parent tasks (BehaviorDesigner.Runtime.Tasks): Sequence (children in order until
// one fails) and Selector (children in order until one succeeds). A parent runs as many children as it can in one tick and
// stops at the first that answers Running.
using System;
using System.Collections.Generic;

namespace BehaviorDesigner.Runtime.Tasks
{
    public abstract class ParentTask : Task
    {
        public List<Task> children = new List<Task>();

        public ParentTask AddChild(Task child)
        {
            children.Add(child);
            return this;
        }

        /// <summary>Ticks the children through run (which starts, updates and ends each child) and answers for the parent.</summary>
        internal abstract TaskStatus Tick(Func<Task, TaskStatus> run);

        /// <summary>Forgets which child was running (the parent starts over).</summary>
        internal abstract void ResetChildIndex();
    }

    public abstract class Composite : ParentTask
    {
        internal int currentChild;

        internal override void ResetChildIndex()
        {
            currentChild = 0;
        }
    }

    public class Sequence : Composite
    {
        internal override TaskStatus Tick(Func<Task, TaskStatus> run)
        {
            while (currentChild < children.Count)
            {
                TaskStatus status = run(children[currentChild]);
                if (status == TaskStatus.Running)
                    return TaskStatus.Running;
                if (status != TaskStatus.Success)
                {
                    currentChild = 0;
                    return TaskStatus.Failure;
                }
                currentChild++;
            }
            currentChild = 0;
            return TaskStatus.Success;
        }
    }

    public class Selector : Composite
    {
        internal override TaskStatus Tick(Func<Task, TaskStatus> run)
        {
            while (currentChild < children.Count)
            {
                TaskStatus status = run(children[currentChild]);
                if (status == TaskStatus.Running)
                    return TaskStatus.Running;
                if (status == TaskStatus.Success)
                {
                    currentChild = 0;
                    return TaskStatus.Success;
                }
                currentChild++;
            }
            currentChild = 0;
            return TaskStatus.Failure;
        }
    }
}
