using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.HUD;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Removes the servoskull attach mark of a node, and completes at once.
    /// </summary>
    public class StepHUDINodeUnSelectServoskull : StepItem<INode>
    {
        public StepHUDINodeUnSelectServoskull(INode node) : base(node)
        {
        }

        public override void Start()
        {
            HUDNodeTargeting hud = HUDNodeTargeting.Get(item);
            if (hud != null)
            {
                hud.UnSelectServoskull();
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
