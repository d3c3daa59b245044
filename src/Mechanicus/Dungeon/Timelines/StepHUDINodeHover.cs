using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.HUD;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Marks a node as the one under the cursor, and completes at once.
    /// </summary>
    public class StepHUDINodeHover : StepItem<INode>
    {
        public StepHUDINodeHover(INode node) : base(node)
        {
        }

        public override void Start()
        {
            HUDNodeTargeting hud = HUDNodeTargeting.Get(item);
            if (hud != null)
            {
                hud.Hover();
            }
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
