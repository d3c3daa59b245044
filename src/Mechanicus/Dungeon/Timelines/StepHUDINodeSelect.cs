using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.HUD;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Marks a node as a possible target of the skill being prepared, and completes at once.
    /// </summary>
    public class StepHUDINodeSelect : StepItem<INode>
    {
        public StepHUDINodeSelect(INode node) : base(node)
        {
        }

        public override void Start()
        {
            HUDNodeTargeting hud = HUDNodeTargeting.Get(item);
            if (hud != null)
            {
                hud.Select();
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
