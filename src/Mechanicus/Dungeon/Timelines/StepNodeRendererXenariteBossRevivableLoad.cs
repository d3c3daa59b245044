using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Shows a loaded heretek boss that already used its reanimation straight in its reanimated
    /// form, and completes in the same frame.
    /// </summary>
    public class StepNodeRendererXenariteBossRevivableLoad : StepItem<NodeRendererXenariteBossRevivable>
    {
        public StepNodeRendererXenariteBossRevivableLoad(NodeRendererXenariteBossRevivable nodeRenderer) : base(nodeRenderer)
        {
        }

        public override void Start()
        {
            if (item == null)
            {
                return;
            }
            item.Load();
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
