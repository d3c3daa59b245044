using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Dims the Necron model as a dead unit waiting to reanimate, and completes in the same frame.
    /// </summary>
    public class StepNodeRendererNecronRevivableDead : StepItem<NodeRendererNecronRevivable>
    {
        public StepNodeRendererNecronRevivableDead(NodeRendererNecronRevivable nodeRenderer) : base(nodeRenderer)
        {
        }

        public override void Start()
        {
            if (item == null)
            {
                return;
            }
            item.Dead();
        }

        public override bool Update(float deltaTime)
        {
            return true;
        }

        public override void End()
        {

        }
    }
}
