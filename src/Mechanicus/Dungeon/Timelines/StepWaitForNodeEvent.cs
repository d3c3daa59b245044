using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Holds its layer until the node has raised the animation event, then consumes that event.
    /// An event raised before the step started counts, as the node keeps it until consumed.
    /// </summary>
    public class StepWaitForNodeEvent : StepItem<Node>
    {
        readonly NodeConfig.EVENT evt;

        public StepWaitForNodeEvent(Node node, NodeConfig.EVENT evt) : base(node)
        {
            this.evt = evt;
        }

        public override void Start()
        {

        }

        public override bool Update(float deltaTime)
        {
            // A node destroyed meanwhile, or no event to wait for, would hold the layer forever.
            if (item == null || evt == NodeConfig.EVENT.None)
            {
                return true;
            }
            return item.ConsumeTriggeredEvent(evt);
        }

        public override void End()
        {

        }

        public override string ToString()
        {
            return base.ToString() + " event: " + evt;
        }
    }
}
