/*
 * Sets which node a servoskull follows, and at which index, through one game effect. A
 * follow-start step is queued only when a node to follow is given.
 */
using UnityEngine;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Blackbox.GameEffects;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    public class ActionNodeServoskullSetFollow : ActionItem<NodeServoskull>
    {
        Node follow;
        int index;

        public ActionNodeServoskullSetFollow(NodeServoskull node, Node follow, int index) : base(node) {
            this.follow = follow;
            this.index = index;
        }

        public override void ManageGameEffects()
        {
            Apply(new GameEffectNodeServoskullSetFollow(item, follow, index));
        }

        public override void ManageSteps()
        {
            // With a null follow the game effect still applies, but no visual follow is started.
            if(follow != null)
            {
                AppendStep(new StepNodeServoskullStartFollow(item));
            }
        }
    }
}
