using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.HUD;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Removes the aim line drawn for a node, and completes at once.
    /// </summary>
    public class StepHUDINodeUnAimTarget : StepItem<INode>
    {
        public StepHUDINodeUnAimTarget(INode node) : base(node)
        {
        }

        public override void Start()
        {
            HUDNodeTargeting hud = HUDNodeTargeting.Get(item);
            if (hud != null)
            {
                hud.UnAimTarget();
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
