/*
 * Push-back task for a scarab swarm whose hurt phase animates each scarab separately. Scarabs
 * whose index times per-scarab health reaches the swarm's current health get the death push-back
 * trigger. The rest get the plain push-back trigger.
 */
using System;
using System.Collections;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskINodePushBackNodeScarabs : TaskINodePushBack
    {
        private NodeScarabs scarabs;

        public TaskINodePushBackNodeScarabs(
            NodeScarabs scarabs,
            INode nodePusher,
            IHitInfo hitInfo,
            float pushBackValue,
            NodeConfig.EVENT eventNameHitStart,
            Func<INodeDestroyable, TimelineConfig.LAYER, IEnumerator> hitCallback,
            ISkill skill) : base(scarabs, nodePusher, hitInfo, pushBackValue, eventNameHitStart, hitCallback, skill)
        {
            this.scarabs = scarabs;
        }

        protected override IEnumerator Hurt()
        {
            for (var i = this.scarabs.GetScarabsCount() - 1; i >= 0; i--)
            {
                var trigger = NodeConfig.TRIGGER.Pushback;
                // Example: with scarabHealth 10 and health 25, indices 3 and above (30 ≥ 25) play
                // Pushback_Death and indices 0 to 2 play Pushback. Steps are appended from the
                // last index down.
                if (i * this.scarabs.data.scarabHealth >= this.scarabs.data.life.Get(EntityLife.TYPE.HEALTH))
                {
                    trigger = NodeConfig.TRIGGER.Pushback_Death;
                }
                this.AppendStep(new StepNodeScarabsAnimateState(this.scarabs, trigger, true, this.scarabs.GetScarabModel(i)));
            }
            yield break;
        }
    }
}
