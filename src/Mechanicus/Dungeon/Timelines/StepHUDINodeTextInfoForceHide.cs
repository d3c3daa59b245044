using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.HUD;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Removes every line of the floating text box of a node at once, with its marks, and
    /// completes at once.
    /// </summary>
    public class StepHUDINodeTextInfoForceHide : StepItem<INode>
    {
        public StepHUDINodeTextInfoForceHide(INode node) : base(node)
        {
        }

        public override void Start()
        {
            if (item == null || item.Get() == null)
            {
                return;
            }

            HUDTextInfo hudTextInfo = item.Get().Hud.GetHud<HUDTextInfo>();
            if (hudTextInfo != null)
            {
                hudTextInfo.ForceHide();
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
