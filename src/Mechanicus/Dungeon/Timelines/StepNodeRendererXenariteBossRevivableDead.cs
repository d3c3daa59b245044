using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Shows the heretek boss model lying dead before its reanimation, and completes in the same
    /// frame.
    /// </summary>
    public class StepNodeRendererXenariteBossRevivableDead : StepItem<NodeRendererXenariteBossRevivable>
    {
        public StepNodeRendererXenariteBossRevivableDead(NodeRendererXenariteBossRevivable nodeRenderer) : base(nodeRenderer)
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
