using System;
using System.Collections;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Push back of every node but scarab swarms: the node plays its own push back reaction.
    /// </summary>
    public class TaskINodePushBackDefault : TaskINodePushBack
    {
        public TaskINodePushBackDefault(
            INodeDestroyable node,
            INode nodePusher,
            IHitInfo hitInfo,
            float pushBackValue,
            NodeConfig.EVENT eventNameHitStart,
            Func<INodeDestroyable, TimelineConfig.LAYER, IEnumerator> hitCallback,
            ISkill skill) : base(node, nodePusher, hitInfo, pushBackValue, eventNameHitStart, hitCallback, skill)
        {
        }
    }
}
