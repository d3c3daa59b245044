using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Puts the node's model on the node's game position with no tween, as a unit arriving by
    /// teleportation, and completes in the same frame.
    /// </summary>
    public class StepNodeTeleport : StepItem<INode>
    {
        public StepNodeTeleport(INode node) : base(node)
        {
        }

        public override void Start()
        {
            if (item == null)
            {
                return;
            }

            Node node = item.Get();
            if (node == null)
            {
                return;
            }
            node.transform.position = item.Position;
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
