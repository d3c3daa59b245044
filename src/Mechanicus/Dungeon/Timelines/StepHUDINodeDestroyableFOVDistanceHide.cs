/*
 * Clears the distance readout set by StepHUDINodeDestroyableFOVDistanceShow through the node's
 * HUDNodeTargeting, and ends on its first update.
 */
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.HUD;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Hides the distance shown over a node, and completes at once.
    /// </summary>
    public class StepHUDINodeDestroyableFOVDistanceHide : StepItem<INodeDestroyable>
    {
        public StepHUDINodeDestroyableFOVDistanceHide(INodeDestroyable nodeDestroyable) : base(nodeDestroyable)
        {
        }

        public override void Start()
        {
            HUDNodeTargeting hud = HUDNodeTargeting.Get(item);
            // Without a targeting HUD for the node there is nothing to hide, and the step still
            // completes.
            if (hud != null)
            {
                hud.HideFOVDistance();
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
