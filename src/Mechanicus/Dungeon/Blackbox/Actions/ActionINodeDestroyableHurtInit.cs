using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// Readies a unit about to be hurt: its health bar shows, so the damage applied next is seen.
    /// The hit itself changes nothing yet: the damage is applied by the damage task, and the
    /// attack has already turned the unit to its attacker.
    /// </summary>
    public class ActionINodeDestroyableHurtInit : ActionItem<INodeDestroyable>
    {
        private readonly IHitInfo hitInfo;

        public ActionINodeDestroyableHurtInit(INodeDestroyable nodeDestroyable, IHitInfo hitInfo) : base(nodeDestroyable)
        {
            this.hitInfo = hitInfo;
        }

        public override void ManageGameEffects()
        {
        }

        public override void ManageSteps()
        {
            if (item == null || item.Get() == null)
            {
                return;
            }

            AppendStep(new StepHUDINodeDestroyableHealthShow(item));
        }

        public override string ToString()
        {
            return base.ToString() + " hit: " + (hitInfo != null && hitInfo.HasHit());
        }
    }
}
