using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.HUD;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Reveals the health bar of a node whose life has become known to the player, as once it has
    /// been in the main noosphere: the bar shows its values and stays until hidden. Completes at
    /// once.
    /// </summary>
    public class StepHUDINodeDestroyableHealthReveal : StepItem<INodeDestroyable>
    {
        public StepHUDINodeDestroyableHealthReveal(INodeDestroyable nodeDestroyable) : base(nodeDestroyable)
        {
        }

        public override void Start()
        {
            HUDEntityLife hudEntityLife = StepHUDINodeDestroyableHealthRefresh.GetHud(item);
            if (hudEntityLife == null)
            {
                return;
            }

            // A timed hide from an earlier show would take the revealed bar down again.
            StepHUDINodeDestroyableHealthShow.CancelHide(hudEntityLife);
            hudEntityLife.Reveal();
            StepHUDINodeDestroyableHealthRefresh.Refresh(hudEntityLife, item, false);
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
