using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.HUD;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Marks a node the servoskull can attach to, and completes at once.
    /// </summary>
    public class StepHUDINodeSelectServoskull : StepItem<INode>
    {
        public StepHUDINodeSelectServoskull(INode node) : base(node)
        {
        }

        public override void Start()
        {
            HUDNodeTargeting hud = HUDNodeTargeting.Get(item);
            if (hud != null)
            {
                hud.SelectServoskull();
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
