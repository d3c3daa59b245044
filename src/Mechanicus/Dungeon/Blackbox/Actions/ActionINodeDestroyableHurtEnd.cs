using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// End of the hurt reaction: once the attacker has relayed the end of its blow to the unit
    /// (no wait for a hit without attacker), the unit plays the closing trigger of its reaction.
    /// </summary>
    public class ActionINodeDestroyableHurtEnd : ActionItem<INodeDestroyable>
    {
        private readonly INode source;
        private readonly NodeConfig.EVENT eventNameHitEnd;
        private readonly NodeConfig.TRIGGER trigger;

        public ActionINodeDestroyableHurtEnd(INodeDestroyable nodeDestroyable, INode source, NodeConfig.EVENT eventNameHitEnd, NodeConfig.TRIGGER trigger) : base(nodeDestroyable)
        {
            this.source = source;
            this.eventNameHitEnd = eventNameHitEnd;
            this.trigger = trigger;
        }

        public override void ManageGameEffects()
        {
        }

        public override void ManageSteps()
        {
            if (item == null || item.Get() == null)
            {
                return;
            }

            // A unit hurting itself relays no event, so nothing would ever come.
            bool relayed = source != null && source.Get() != null && source.Get() != item.Get();
            if (relayed && eventNameHitEnd != NodeConfig.EVENT.None)
            {
                AppendStep(new StepWaitForNodeEvent(item.Get(), eventNameHitEnd));
            }

            if (trigger != NodeConfig.TRIGGER.None)
            {
                AppendStep(new StepINodeAnimateStateFactory(item, trigger));
            }
        }

        public override string ToString()
        {
            return base.ToString() + " source: " + source + " event: " + eventNameHitEnd + " trigger: " + trigger;
        }
    }
}
