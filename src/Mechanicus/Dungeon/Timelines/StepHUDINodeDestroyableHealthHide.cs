using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.HUD;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Hides the health bar of a node, as when it dies or the moment to show it is over, and
    /// completes at once.
    /// </summary>
    public class StepHUDINodeDestroyableHealthHide : StepItem<INodeDestroyable>
    {
        public StepHUDINodeDestroyableHealthHide(INodeDestroyable nodeDestroyable) : base(nodeDestroyable)
        {
        }

        public override void Start()
        {
            HUDEntityLife hudEntityLife = StepHUDINodeDestroyableHealthRefresh.GetHud(item);
            if (hudEntityLife == null)
            {
                return;
            }

            StepHUDINodeDestroyableHealthShow.CancelHide(hudEntityLife);
            hudEntityLife.Hide();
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
