using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Raises an animation event on the node, as its model would, so a step waiting for it on
    /// another layer goes on; completes in the same frame.
    /// </summary>
    public class StepNodeTriggerEvent : StepItem<Node>
    {
        readonly NodeConfig.EVENT evt;

        public StepNodeTriggerEvent(Node node, NodeConfig.EVENT evt) : base(node)
        {
            this.evt = evt;
        }

        public override void Start()
        {
            if (item == null)
            {
                return;
            }
            item.TriggerEvent(evt);
        }

        public override bool Update(float deltaTime)
        {
            return true;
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
