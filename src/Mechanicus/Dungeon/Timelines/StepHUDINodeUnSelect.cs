/*
 * Looks up the targeting HUD of its node in Start and asks it to drop the possible-target mark;
 * Update returns true at once, so the step never waits.
 */
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.HUD;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Removes the possible-target mark of a node, and completes at once.
    /// </summary>
    public class StepHUDINodeUnSelect : StepItem<INode>
    {
        public StepHUDINodeUnSelect(INode node) : base(node)
        {
        }

        public override void Start()
        {
            HUDNodeTargeting hud = HUDNodeTargeting.Get(item);
            // A node with no targeting HUD is skipped, and the step still completes on Update.
            if (hud != null)
            {
                hud.UnSelect();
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
