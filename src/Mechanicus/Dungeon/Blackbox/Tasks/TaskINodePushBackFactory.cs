/*
 * Stores the arguments of a push-back and, when asked through ITaskFactory, builds the matching
 * push-back task: a scarabs-specific one for NodeScarabs, otherwise the default one. Both receive
 * the same arguments plus the two dialog flags from the fluent setters. Those setters must
 * therefore be called before GetTask to take effect. Its own Execute does nothing. The non-generic
 * GetTask and Execute forward to the typed GetTask and the inherited Execute.
 */
using System;
using System.Collections;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskINodePushBackFactory : TaskItem<INodeDestroyable>,
        ITaskFactory<TaskINodePushBack>
    {
        readonly INode nodePusher;
        IHitInfo hitInfo;
        readonly float pushBackValue;
        readonly NodeConfig.EVENT eventNameHitStart;
        Func<INodeDestroyable, TimelineConfig.LAYER, IEnumerator> hitCallback;
        readonly ISkill skill;
        ZenveVik.PathFinding.GridNode destination;
        bool disableDialog;
        bool disableDialogDamage;

        public TaskINodePushBackFactory(
            INodeDestroyable node,
            INode nodePusher,
            IHitInfo hitInfo,
            float pushBackValue,
            NodeConfig.EVENT eventNameHitStart,
            Func<INodeDestroyable, TimelineConfig.LAYER, IEnumerator> hitCallback,
            ISkill skill) : base(node)
        {
            this.nodePusher = nodePusher;
            this.hitInfo = hitInfo;
            this.pushBackValue = pushBackValue;
            this.eventNameHitStart = eventNameHitStart;
            this.hitCallback = hitCallback;
            this.skill = skill;
        }

        public override IEnumerator Execute()
        {
            yield break;
        }

        /// <summary>
        /// Returns this for chaining; the flag is only read when GetTask builds the task.
        /// </summary>
        public TaskINodePushBackFactory SetDisableDialog(bool value)
        {
            disableDialog = value;
            return this;
        }

        public TaskINodePushBackFactory SetDisableDialogDamage(bool value)
        {
            disableDialogDamage = value;
            return this;
        }

        TaskINodePushBack ITaskFactory<TaskINodePushBack>.GetTask()
        {
            // Any item that is not NodeScarabs, including a null item, gets the default push-back
            // task.
            var nodeScarabs = item as NodeScarabs;
            return nodeScarabs != null
                ? new TaskINodePushBackNodeScarabs(nodeScarabs, nodePusher, hitInfo, pushBackValue, eventNameHitStart, hitCallback, skill)
                    .SetDisableDialog(disableDialog)
                    .SetDisableDialogDamage(disableDialogDamage)
                : new TaskINodePushBackDefault(item, nodePusher, hitInfo, pushBackValue, eventNameHitStart, hitCallback, skill)
                    .SetDisableDialog(disableDialog)
                    .SetDisableDialogDamage(disableDialogDamage);
        }

        Task ITaskFactory.GetTask()
        {
            return ((ITaskFactory<TaskINodePushBack>)this).GetTask();
        }

        IEnumerator ITaskFactory.Execute(ITask task)
        {
            // Lets callers holding only ITaskFactory run the built task through the inherited
            // Execute(ITask).
            yield return Execute(task);
        }
    }
}
