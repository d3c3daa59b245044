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
    /// Hit of every target that needs no special handling: the hurt sequence, damage, kill check
    /// and hit triggers of the base hit.
    /// </summary>
    public class TaskINodeSkillableHitDefault : TaskINodeSkillableHit
    {
        public TaskINodeSkillableHitDefault(INode node, INodePlayer killer, IHitInfo hitInfo, ISkill skill, NodeConfig.EVENT eventNameHitStart, Func<INodeDestroyable, TimelineConfig.LAYER, IEnumerator> hitCallback, NodeConfig.EVENT eventNameHitEnd)
            : base(node, killer, hitInfo, skill, eventNameHitStart, hitCallback, eventNameHitEnd)
        {
        }
    }
}
