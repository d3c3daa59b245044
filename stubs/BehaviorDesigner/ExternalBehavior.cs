// Stand-in for the behaviour-tree library's tree assets (BehaviorDesigner.Runtime): ExternalBehavior holds a tree (its root
// task) that BehaviorTree components run; each component runs its own copy of the tasks.
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public abstract class ExternalBehavior : ScriptableObject
    {
        Task rootTask;

        /// <summary>The root of the tree that components copy.</summary>
        public Task RootTask
        {
            get { return rootTask; }
            set { rootTask = value; }
        }
    }

    public class ExternalBehaviorTree : ExternalBehavior
    {
    }
}
