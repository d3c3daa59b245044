using System.Collections;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// After a swarm was hurt, the scarabs its health no longer covers leave it: they are taken
    /// out once their death reactions, queued by the hit, have played. A swarm with no health
    /// left at all is left to the kill of the hit.
    /// </summary>
    public class TaskNodeScarabsKill : TaskItem<NodeScarabs>
    {
        private readonly IHitInfo hitInfo;

        public TaskNodeScarabsKill(NodeScarabs scarabs, IHitInfo hitInfo) : base(scarabs)
        {
            this.hitInfo = hitInfo;
        }

        public override IEnumerator Execute()
        {
            if (item == null || hitInfo == null || !hitInfo.HasHit())
            {
                yield break;
            }

            if (SearchAllConstraints.Dead(item))
            {
                yield break;
            }

            NodeScarabs scarabs = item;
            AppendStep(new StepCallMethod(scarabs.RemoveDeadScarabs));
            AppendStep(new StepHUDINodeDestroyableHealthRefresh(item));
            yield break;
        }
    }
}
